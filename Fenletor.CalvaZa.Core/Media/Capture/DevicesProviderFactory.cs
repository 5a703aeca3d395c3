using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Capture.DirectShow;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    public class DevicesProviderFactory
    {
        /// <summary>
        /// Each call builds a new DirectShow provider, so its device lists are read afresh.
        /// </summary>
        public IDevicesProvider GetDevicesProvider()
        {
            return new DirectShowDevicesProvider();
        }
    }
}
