/*
 * Returns a new Windows Media Format codecs provider on every call, typed as IWM9CodecsProvider.
 */
using Fenletor.CalvaZa.Capture.DirectShow.WindowsMediaFormat;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    public class WM9CodecsProviderFactory
    {

        public Fenletor.CalvaZa.Capture.IWM9CodecsProvider GetWM9CodecsProvider() 
        {
            return new WindowsMediaFormatWM9CodecsProvider();
        }
    }
}
