namespace Fenletor.CalvaZa.Capture.DirectShow
{
    /// <summary>
    /// The ASF profiles provider of the DirectShow capture. IAsfProfilesProvider asks for no
    /// member: the ASF profile of a recording is built by AsfProfileBuilder from the format's
    /// settings.
    /// </summary>
    public class DirectShowAsfProfilesProvider : IAsfProfilesProvider
    {
    }
}
