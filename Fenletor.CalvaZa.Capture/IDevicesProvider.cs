using System.Collections.Generic;

namespace Fenletor.CalvaZa.Capture
{
    /// <summary>
    /// Lists the capture devices of the computer and finds them by identifier.
    /// </summary>
    public interface IDevicesProvider
    {
        List<IVideoDevice> GetVideoDevices();
        List<IAudioDevice> GetAudioDevices();

        /// <exception cref="NoVideoDeviceException">No video device is installed.</exception>
        IVideoDevice GetDefaultVideoDevice();

        /// <exception cref="NoAudioDeviceException">No audio device is installed.</exception>
        IAudioDevice GetDefaultAudioDevice();

        /// <exception cref="DeviceNotFoundException">No device has this identifier.</exception>
        IVideoDevice GetVideoDevice(object identifier);

        /// <exception cref="DeviceNotFoundException">No device has this identifier.</exception>
        IAudioDevice GetAudioDevice(object identifier);
    }
}
