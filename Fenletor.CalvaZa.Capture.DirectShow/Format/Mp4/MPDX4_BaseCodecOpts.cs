namespace Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4
{
    /// <summary>
    /// Marks the option structures of the nanocosmos codecs, which INanocosmosCodecOpts takes by
    /// pointer together with their MPDX4_BaseCodecOpts_Version.
    /// </summary>
    public interface MPDX4_BaseCodecOpts
    {
    }
}
