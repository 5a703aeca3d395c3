using System;
using System.Windows.Forms;
using Fenletor.CalvaZa.Capture;

namespace Fenletor.CalvaZa.Core.View.Capture
{
    public class TestDialog : Form, ICaptureForm
    {
        public TestDialog(IVideoDevice videoDevice, IAudioDevice audioDevice, int volume, bool isDV)
        {
            throw new NotImplementedException();
        }

        public IVideoDevice VideoDevice { get { throw new NotImplementedException(); } }
        public IAudioDevice AudioDevice { get { throw new NotImplementedException(); } }
        public int Volume { get { throw new NotImplementedException(); } }
        public bool IsDVCapture { get { throw new NotImplementedException(); } }
    }
}
