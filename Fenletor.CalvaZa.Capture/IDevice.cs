using System;
using System.Drawing;

namespace Fenletor.CalvaZa.Capture
{
    /// <summary>
    /// A capture device, wrapping the device object of the capture technology.
    /// </summary>
    public interface IDevice : ICloneable, IDisposable
    {
        void SetDevice(object o);
        object GetDevice();
        string GetName();

        /// <summary>
        /// The identifier kept in the settings to find the device again.
        /// </summary>
        object GetIdentifier();
        void ShowPropertiesDialog(IntPtr parent);
        bool HasPropertiesDialog();
    }

    public interface IVideoDevice : IDevice
    {
        ISource[] GetVideoSources();
        void SetInputFrameRate(double rate);
        double GetInputFrameRate();
        void SetInputFrameSize(Size size);
        Size GetInputFrameSize();
        Size GetMaxFrameSize();
        Size GetInputFrameSizeFor(Size outputFrameSize);
        bool IsOutputDeviceDV();
    }

    public interface IAudioDevice : IDevice
    {
    }

    /// <summary>
    /// An input of a video device (tuner, composite, S-Video...).
    /// </summary>
    public interface ISource
    {
    }

    public interface IAudioSource : IDisposable
    {
        object GetSource();
        void SetSource(object o);
        string GetName();
    }
}
