using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// Plays a media file with a DirectShow graph. The graph posts its events to the owner window as
    /// message WM_APP + 1; the window hands them back with HandleGraphEvent, which raises Completed
    /// when the playback has ended.
    /// </summary>
    public class Player : IDisposable
    {
        /// <summary>
        /// WM_APP + 1, the message the graph posts to the owner window.
        /// </summary>
        public const int WM_GRAPHNOTIFY = 0x8001;

        public delegate void PlayCompleted();

        /// <summary>
        /// Raised when the file has been played to its end or the playback has failed.
        /// </summary>
        public event PlayCompleted Completed;

        private IntPtr notifyHwnd;
        private IGraphBuilder graphBuilder;
        private IMediaControl mediaControl;
        private IMediaEventEx mediaEvent;

        public Player(IntPtr notifyHwnd)
        {
            this.notifyHwnd = notifyHwnd;
        }

        /// <summary>
        /// Builds the graph that renders the file and starts it.
        /// </summary>
        public void Play(string file)
        {
            Trace.WriteLine("Player plays " + file, "INFO");
            this.graphBuilder = (IGraphBuilder) new FilterGraph();
            this.mediaControl = (IMediaControl) this.graphBuilder;
            this.mediaEvent = (IMediaEventEx) this.graphBuilder;

            int hr = this.graphBuilder.RenderFile(file, null);
            DsError.ThrowExceptionForHR(hr);
            hr = this.mediaEvent.SetNotifyWindow(this.notifyHwnd, WM_GRAPHNOTIFY, IntPtr.Zero);
            DsError.ThrowExceptionForHR(hr);
            hr = this.mediaControl.Run();
            DsError.ThrowExceptionForHR(hr);
        }

        public void Stop()
        {
            if (this.mediaControl != null)
                this.mediaControl.Stop();
        }

        /// <summary>
        /// Reads the graph's pending events. Completed is raised after they are all read, so its
        /// handlers may dispose the player.
        /// </summary>
        public void HandleGraphEvent()
        {
            if (this.mediaEvent == null)
                return;
            bool ended = false;
            EventCode code;
            IntPtr param1, param2;
            while (this.mediaEvent.GetEvent(out code, out param1, out param2, 0) == 0)
            {
                this.mediaEvent.FreeEventParams(code, param1, param2);
                if (code == EventCode.Complete || code == EventCode.ErrorAbort)
                    ended = true;
            }
            if (ended)
            {
                Stop();
                if (Completed != null)
                    Completed();
            }
        }

        public void Dispose()
        {
            Stop();
            ReleaseGraph();
        }

        private void ReleaseGraph()
        {
            if (this.mediaEvent != null)
                this.mediaEvent.SetNotifyWindow(IntPtr.Zero, 0, IntPtr.Zero);
            if (this.graphBuilder != null)
                Marshal.ReleaseComObject(this.graphBuilder);
            this.graphBuilder = null;
            this.mediaControl = null;
            this.mediaEvent = null;
        }
    }
}
