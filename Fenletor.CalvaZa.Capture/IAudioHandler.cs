using System;

namespace Fenletor.CalvaZa.Capture
{
    /// <summary>
    /// Receives the captured audio and gives its current level and peak.
    /// </summary>
    public interface IAudioHandler
    {
        int Value { get; }
        int Peak { get; }
        /// <summary>
        /// Takes each block of samples the audio grabber raises (FrameGrabbed_EventHandler).
        /// </summary>
        void FrameGrabbed(short[] left, short[] right);
    }

    /// <summary>
    /// Receives the captured video frames.
    /// </summary>
    public abstract class VideoGrabber
    {
    }

    public delegate void FrameGrabbed_EventHandler(short[] left, short[] right);

    public interface IAudioGrabber : IDisposable
    {
        event FrameGrabbed_EventHandler FrameGrabbed;
        void Configure();
        void Start();
        void Stop();
        void Pause();
        void Resume();
    }
}
