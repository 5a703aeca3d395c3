/*
 * Each call returns a new DirectShowCompressorsProvider as the ICompressorsProvider.
 */
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Capture.DirectShow;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    public class CompressorsProviderFactory
    {
        public ICompressorsProvider
            GetCompressorsProvider()
        {
            return new DirectShowCompressorsProvider();
        }
    }
}
