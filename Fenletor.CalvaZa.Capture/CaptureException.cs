using System;

namespace Fenletor.CalvaZa.Capture
{
    /// <summary>
    /// Common base for capture failures, so a single catch of CaptureException covers the device
    /// and format exceptions derived from it.
    /// </summary>
    public class CaptureException : Exception
    {
        public CaptureException() : base() {        }

        public CaptureException(String message) : base(message) { }

        /// <summary>
        /// Keeps the wrapped exception as InnerException so the underlying cause is not lost.
        /// </summary>
        public CaptureException(String message, Exception ex): base(message, ex) { }
    }


    /*
     * Exception: NoAudioDeviceException
     * Thrown when there is no audio input device.
     * Eg. Audio Capture device in Windows
     * */
    public class NoAudioDeviceException : CaptureException
    {
        public NoAudioDeviceException() : base() { }

        public NoAudioDeviceException(String message) : base(message) { }

        public NoAudioDeviceException(String message, Exception ex) : base(message, ex) { }
    }

    /*
    * Exception: NoVideoDeviceException
    * Thrown when there is no video input device.
    * Eg. Video Capture device in Windows
    * */
    public class NoVideoDeviceException : CaptureException
    {
        public NoVideoDeviceException() : base() { }

        public NoVideoDeviceException(String message) : base(message) { }

        public NoVideoDeviceException(String message, Exception ex) : base(message, ex) { }
    }

    /*
     * Exception: MustBeInstalledException
     * Thrown when a system component is not installed.
     * Eg. Windows MediaPlayer (used for video preview) is not installed.
     * */
    public class MustBeInstalledException : Exception
    {
        /// <summary>
        /// Derives from Exception, not CaptureException, so handlers that catch only
        /// CaptureException will not catch it.
        /// </summary>
        public MustBeInstalledException() : base() { }

        public MustBeInstalledException(String message) : base(message) { }

        public MustBeInstalledException(String message, Exception ex) : base(message, ex) { }
    }
}
