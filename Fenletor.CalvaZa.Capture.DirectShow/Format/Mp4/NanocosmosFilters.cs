using System;
using System.Text;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4
{
    /// <summary>
    /// Provides the GUIDs of the filters that are preinstalled with the Fenletor.CalvaZa.
    /// </summary>
    public class NanocosmosFilters
    {
        /// <summary>
        /// Preinstalled nanocosmos AAC Encoder
        /// </summary>
        public static Guid AACEncoderGuid = new Guid("0296CC21-B78D-416D-846C-45E26CA46A4A");
        /// <summary>
        /// Preinstalled nanocosmos H264 Encoder
        /// </summary>
        public static Guid H264EncoderGuid = new Guid("A88889A8-3C2A-4a32-8EAA-755D491D02A0");

        /// <summary>
        /// Preinstalled nanocosmos MP4 MUXER
        /// </summary>
        public static Guid MP4MuxerGuid = new Guid("78D670BF-49B5-4A3B-BB8C-E2A36E688FCF");
    }
}
