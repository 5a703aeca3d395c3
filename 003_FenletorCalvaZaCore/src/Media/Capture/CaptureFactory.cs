using System;
using Fenletor.CalvaZa.Capture;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    public class CaptureFactory
    {
        public ICapture GetCapture()
        {
            throw new NotImplementedException();
        }
    }
}
