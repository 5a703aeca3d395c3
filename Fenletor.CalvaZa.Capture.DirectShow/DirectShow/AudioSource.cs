using System;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// An input of an audio capture device (microphone, line in...): one of its input pins.
    /// </summary>
    public class AudioSource : IDisposable
    {
        private IPin pin;
        private string name;

        public AudioSource(IPin pin)
        {
            this.pin = pin;
            PinInfo info;
            int hr = pin.QueryPinInfo(out info);
            DsError.ThrowExceptionForHR(hr);
            this.name = info.name;
            DsUtils.FreePinInfo(info);
        }

        public string Name
        {
            get { return this.name; }
        }

        public void Dispose()
        {
            if (this.pin != null)
                Marshal.ReleaseComObject(this.pin);
            this.pin = null;
        }
    }
}
