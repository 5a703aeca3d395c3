/*
 * Exception types raised by the capture code, each deriving from CaptureException so that one
 * catch of that base covers them all. DeviceLoadException and DeviceInUseException can also carry
 * the IDevice involved, set either by a constructor or later through the Device property.
 */
using System;

namespace Fenletor.CalvaZa.Capture
{
    public class DeviceLoadException : CaptureException
    {
        private IDevice device;

        public IDevice Device
        {
            get { return device; }
            set { device = value; }
        }

        /// <summary>
        /// This constructor passes no message to the base, so Message is the default text and the
        /// device is the only detail it records.
        /// </summary>
        public DeviceLoadException(IDevice device)
        {
            this.device = device;
        }

        public DeviceLoadException() : base() { }

        public DeviceLoadException(String message) : base(message) { }

        public DeviceLoadException(String message, Exception ex) : base(message, ex) { }
    }

    public class InvalidOutputFormatException : CaptureException
    {
        public InvalidOutputFormatException() : base() { }

        public InvalidOutputFormatException(String message) : base(message) { }

        public InvalidOutputFormatException(String message, Exception ex) : base(message, ex) { }

    }

    public class DeviceInUseException : CaptureException
    {
        private IDevice device;

        /// <summary>
        /// The setter lets a handler attach or replace the device after construction; the property
        /// stays null when a message-only constructor was used.
        /// </summary>
        public IDevice Device
        {
            get { return device; }
            set { device = value; }
        }

        public DeviceInUseException(IDevice device)
        {
            this.device = device;
        }

        public DeviceInUseException() : base() { }

        public DeviceInUseException(String message) : base(message) { }

        public DeviceInUseException(String message, Exception ex) : base(message, ex) { }

    }
}
