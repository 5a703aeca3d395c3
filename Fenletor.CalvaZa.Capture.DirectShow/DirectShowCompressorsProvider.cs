namespace Fenletor.CalvaZa.Capture.DirectShow
{
    /// <summary>
    /// The compressors provider of the DirectShow capture. ICompressorsProvider asks for no
    /// member: the output formats choose their own encoders.
    /// </summary>
    public class DirectShowCompressorsProvider : ICompressorsProvider
    {
    }
}
