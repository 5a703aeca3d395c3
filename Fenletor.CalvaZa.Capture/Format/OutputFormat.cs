using System.Drawing;

namespace Fenletor.CalvaZa.Capture.Format
{
    /// <summary>
    /// A container and its encoders, with the settings a capture records with.
    /// </summary>
    public abstract class OutputFormat
    {
        public abstract void SetOutputFilename(string filename);
        public abstract void SetVideoSettings(int bitrate, Size frameSize, double frameRate);
        public abstract void SetAudioSettings(int bitrate, int samplingRate, short samplingSize, int channels);
        public abstract bool HasAudio();
        public abstract bool HasVideo();
        public abstract string GetFileExtension();
        public abstract string GetName();
    }
}
