/*
 * Factory whose one method returns a new DirectShow-based ASF profiles provider, typed as
 * IAsfProfilesProvider, on each call.
 */
using Fenletor.CalvaZa.Capture.DirectShow;
using Fenletor.CalvaZa.Capture;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    public class AsfProfilesProviderFactory
    {
        public IAsfProfilesProvider GetAsfProfilesProvider()
        {
            return new DirectShowAsfProfilesProvider();
        }
    }
}
