/*
 * Error for output formats; it derives from Exception directly, so catching CaptureException will
 * not catch it.
 */
using System;

namespace Fenletor.CalvaZa.Capture.Format
{
    public class OutputFormatException : Exception
    {
        public OutputFormatException() : base() { }

        public OutputFormatException(String message) : base(message) { }

        public OutputFormatException(String message, Exception ex) : base(message, ex) { }
    }
}
