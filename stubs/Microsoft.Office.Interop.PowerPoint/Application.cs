// Stand-in for Microsoft.Office.Interop.PowerPoint.Application, Presentations and SlideShowWindows:
// PowerPoint's application object as an add-in sees it. The PowerPoint stand-in program gives it
// its windows through IHostWindow (not in the real library).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_SlideShowBeginEventHandler(SlideShowWindow Wn);
    public delegate void EApplication_SlideShowNextBuildEventHandler(SlideShowWindow Wn);
    public delegate void EApplication_SlideShowNextSlideEventHandler(SlideShowWindow Wn);
    public delegate void EApplication_SlideShowEndEventHandler(Presentation Pres);

    /// <summary>
    /// What the PowerPoint program does for its object model (not in the real library): its main
    /// window, the slide show windows and quitting.
    /// </summary>
    public interface IHostWindow
    {
        int HWND { get; }

        /// <summary>Shows the window of a slide show that starts; returns its handle.</summary>
        int OpenSlideShowWindow(SlideShowWindow Wn);

        /// <summary>The show moved (slide, build, end screen): redraw.</summary>
        void RefreshSlideShowWindow(SlideShowWindow Wn);

        void CloseSlideShowWindow(SlideShowWindow Wn);

        void Quit();
    }

    public class Application
    {
        internal readonly IHostWindow host;
        private Presentation activePresentation;

        public Application() : this(null)
        {
        }

        public Application(IHostWindow host)
        {
            this.host = host;
            Version = "12.0";
            Caption = "Microsoft PowerPoint";
            Presentations = new Presentations(this);
            SlideShowWindows = new SlideShowWindows();
            COMAddIns = new COMAddIns();
        }

        public event EApplication_SlideShowBeginEventHandler SlideShowBegin;
        public event EApplication_SlideShowNextBuildEventHandler SlideShowNextBuild;
        public event EApplication_SlideShowNextSlideEventHandler SlideShowNextSlide;
        public event EApplication_SlideShowEndEventHandler SlideShowEnd;

        /// <summary>"12.0" for PowerPoint 2007, "16.0" for 2016 and later.</summary>
        public string Version { get; set; }

        public string Caption { get; set; }

        public int HWND
        {
            get { return host == null ? 0 : host.HWND; }
        }

        public Presentations Presentations { get; private set; }

        public SlideShowWindows SlideShowWindows { get; private set; }

        public COMAddIns COMAddIns { get; private set; }

        public Presentation ActivePresentation
        {
            get
            {
                if (activePresentation == null)
                    throw new COMException("Application.ActivePresentation : No presentation is open.");
                return activePresentation;
            }
            internal set { activePresentation = value; }
        }

        public void Quit()
        {
            if (host != null)
                host.Quit();
        }

        internal void OnSlideShowBegin(SlideShowWindow wn)
        {
            Raise(SlideShowBegin, wn);
        }

        internal void OnSlideShowNextBuild(SlideShowWindow wn)
        {
            Raise(SlideShowNextBuild, wn);
        }

        internal void OnSlideShowNextSlide(SlideShowWindow wn)
        {
            Raise(SlideShowNextSlide, wn);
        }

        internal void OnSlideShowEnd(Presentation pres)
        {
            Raise(SlideShowEnd, pres);
        }

        /// <summary>As with COM event sinks, a handler's failure goes back to PowerPoint, which goes on.</summary>
        private static void Raise(Delegate handlers, object argument)
        {
            if (handlers == null)
                return;
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try
                {
                    handler.DynamicInvoke(argument);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine("PowerPoint: an event handler failed: " + e.InnerException);
                }
            }
        }
    }

    public class Presentations
    {
        private readonly Application application;
        private readonly List<Presentation> presentations = new List<Presentation>();

        internal Presentations(Application application)
        {
            this.application = application;
        }

        public int Count
        {
            get { return presentations.Count; }
        }

        /// <summary>Opens a .pptx file; it becomes the active presentation.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse,
            MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            Presentation presentation = new Presentation(application, FileName);
            presentations.Add(presentation);
            application.ActivePresentation = presentation;
            return presentation;
        }
    }

    public class SlideShowWindows
    {
        internal readonly List<SlideShowWindow> windows = new List<SlideShowWindow>();

        public int Count
        {
            get { return windows.Count; }
        }

        public SlideShowWindow this[int Index]
        {
            get { return windows[Index - 1]; }
        }
    }
}
