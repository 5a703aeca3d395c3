namespace Fenletor.CalvaZa.Core.VideoEditing.FFmpegCapture
{
    /// <summary>
    /// One line of the capabilities ffmpeg lists for a camera: the pixel format (or codec) with
    /// the smallest and the largest size and their frame rates.
    /// </summary>
    public class VideoCapability
    {
        public string pixelFormat;
        public string resolutionMin;
        public string resolutionMax;
        public int fpsMin;
        public int fpsMax;

        public VideoCapability()
        {
        }

        /// <summary>
        /// True when both describe the same format, sizes and frame rates.
        /// </summary>
        public bool equals(VideoCapability other)
        {
            return other != null
                && pixelFormat == other.pixelFormat
                && resolutionMin == other.resolutionMin
                && resolutionMax == other.resolutionMax
                && fpsMin == other.fpsMin
                && fpsMax == other.fpsMax;
        }
    }
}
