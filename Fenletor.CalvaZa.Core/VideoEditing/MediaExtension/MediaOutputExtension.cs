using Fenletor.CalvaZa.Core.Media.Edition.Output;

namespace Fenletor.CalvaZa.Core.VideoEditing.MediaExtension
{
    /// <summary>
    /// class permetting to browse all the extensions allowed in Output
    /// </summary>
    public class MediaOutputExtension
    {
        /// <summary>
        /// format wmv of a video
        /// </summary>
        public static readonly Format WMV = new Format("wmv", "video", "video file format wmv");
        /// <summary>
        /// format mp4 of a video
        /// </summary>
        public static readonly Format MP4 = new Format("mp4", "video", "video file format mp4");
        /// <summary>
        /// format mp3 of audio video
        /// </summary>
        public static readonly Format MP3 = new Format("mp3", "audio", "audio file format mp3");
        /// <summary>
        /// format wma of audio video
        /// </summary>
        public static readonly Format WMA = new Format("wma", "audio", "audio file format wma");
    }
}
