/*
 * Abstract contract for capture back ends. Callers configure devices, the output file and format,
 * and the audio and video parameters through paired setters and getters. They then drive the
 * session with Start, Stop, Pause, Resume or Preview. Audio data is handed out in the AudioFrame
 * delegate shape, and the class sets up the dispose pattern so that subclasses only override
 * Dispose(bool) to free their own resources.
 */
using System;
using System.Diagnostics;
using System.Drawing;

namespace Fenletor.CalvaZa.Capture
{
    public abstract class ICapture : IDisposable
    {
		// delegates to fire when capturing
        public delegate void VideoFrame();
        /// <summary>
        /// Samples arrive as 16-bit values, with a separate BufferLen count passed alongside the
        /// array.
        /// </summary>
        public delegate void AudioFrame(short[] samples, int BufferLen);
        
        public abstract bool CaptureVideo { get; set; }
        public abstract bool CaptureAudio { get; set; }

        public abstract bool PreviewVideo { get; set; }
        public abstract bool PreviewAudio { get; set; }

        public abstract bool IsDVCapture { get; set; }

        public abstract void SetOutputFilename(string file, bool erase);
        public abstract string GetOutputFilename();
        
        public abstract void SetOutputFormat(Format.OutputFormat type);
        public abstract Format.OutputFormat GetOutputFormat();
        
        public abstract void SetPreviewWindow(IntPtr window);
        public abstract IntPtr GetPreviewWindow();
        
        public abstract void SetOutputFrameRate(double rate);
        public abstract double GetOutputFrameRate();
        
        public abstract void SetOutputFrameSize(Size size);
        
        
        public abstract void SetOutputVideoBitrate(Int32 bitrate);
        public abstract Int32 GetOutputVideoBitrate();

        public abstract Size GetOutputFrameSize();
        
        public abstract void SetAudioChannels(Int16 count);
        public abstract Int16 GetAudioChannels();
        public abstract void SetAudioSampleRate(Int32 samplingRate);
        public abstract Int32 GetAudioSampleRate();
        
        public abstract void SetOutputAudioBitrate(Int32 bitrate);
        public abstract Int32 GetOutputAudioBitrate();
        
        //bits per sample
        public abstract void SetAudioSampleSize(Int16 size);
        public abstract Int16 GetAudioSampleSize();
        
        public abstract void SetVideoDevice(IVideoDevice device);
        public abstract IVideoDevice GetVideoDevice();
        
        // optionals
        public abstract void SetAudioDevice(IAudioDevice device);
        public abstract IAudioDevice GetAudioDevice();
        
        // optional
        public abstract void SetVideoSource(ISource source);
        
        public abstract string GetOutputFileExtension();

        public abstract void SetVolume(int vol);
        public abstract int GetVolume();

        public abstract void SetAudioHandler(IAudioHandler handler);
        public abstract IAudioHandler GetAudioHandler();

        public abstract void SetVideoGrabber(VideoGrabber grabber);
        public abstract VideoGrabber GetVideoGrabber();

        /// <summary>
        /// Prepare, below, does nothing unless a subclass overrides it, so callers may invoke it on
        /// any back end without a check.
        /// </summary>
        public abstract void Start();
        public abstract void Stop();
        public abstract void Pause();
        public abstract void Resume();
        public abstract void Preview();
        
        // silently succeeds if not implemented.
        public virtual void Prepare()
        {
        }
        
        /// <summary>
        /// This runs only if Dispose was never called, and it passes false so that overrides can
        /// tell they were reached from the finalizer.
        /// </summary>
        ~ICapture()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Trace.WriteLine("#in# ICapture=>Dispose", "INFO");
            // Dispose(true) runs first; SuppressFinalize then keeps the finalizer from calling
            // Dispose(false) a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
            Trace.WriteLine("#out# ICapture=>Dispose", "INFO");
        }

        /// <summary>
        /// This is empty here, and subclasses override it, using disposing to decide whether
        /// managed objects may still be touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

	}
}
