/*
 * Capture exception that can carry the IAudioDevice concerned; Device has no setter, so the device
 * is fixed at construction.
 */
using System;

namespace Fenletor.CalvaZa.Capture
{
    public class NoAudioSourceException : CaptureException
    {
        IAudioDevice device;

        public IAudioDevice Device
        {
            get { return device; }
        }

        public NoAudioSourceException() : base()
        {
        }

        /// <summary>
        /// This chains to the parameterless constructor, so Message stays the default text.
        /// </summary>
        public NoAudioSourceException(IAudioDevice device) : this()
        {
            this.device = device;
        }

        public NoAudioSourceException(String message) : base(message) { }

        public NoAudioSourceException(String message, Exception ex) : base(message, ex) { }

       
    }
}
