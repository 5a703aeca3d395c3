using System;
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Capture.DirectShow;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    public class CaptureFactory
    {
        /// <summary>
        /// Each call gives a new DirectShow capture engine, with no device set.
        /// </summary>
        public ICapture GetCapture()
        {
            return new DirectShowCapture();
        }
    }
}
