/*
 * A CaptureException that also records which kind of device could not be found. Either constructor
 * sets the kind once, and it is then only read, so a handler can tell a missing video device from
 * a missing audio one.
 */
using System;

namespace Fenletor.CalvaZa.Capture
{
    public enum DeviceType
    {
        VideoDevice,
        AudioDevice
    }

    /*
     * Exception: DeviceNotFoundException
     * Thrown when the device asked for is not installed (anymore).
     * */
    public class DeviceNotFoundException : CaptureException
    {
        private DeviceType typeOfDevice;

        public DeviceType TypeOfDevice
        {
            get { return typeOfDevice; }
        }

        public DeviceNotFoundException(String message, DeviceType type) : base(message)
        {
            this.typeOfDevice = type;
        }

        public DeviceNotFoundException(String message, DeviceType type, Exception ex) : base(message, ex)
        {
            this.typeOfDevice = type;
        }
    }
}
