namespace Fenletor.CalvaZa.Core.VideoEditing.FFmpegCapture
{
    /// <summary>
    /// A capture device as ffmpeg lists it: its name and whether it gives video or audio.
    /// </summary>
    public class Device
    {
        public enum deviceType
        {
            Video,
            Audio
        }

        public deviceType type;
        public string name;

        public Device()
        {
        }
    }
}
