using Fenletor.CalvaZa.Core.Media.Edition.Output;
using Fenletor.CalvaZa.Core.VideoEditing.MediaExtension;

namespace Fenletor.CalvaZa.Core.SettingsAddon
{
    /// <summary>
    /// Capture devices, streams and formats. The fields are public so that XmlSerializer writes
    /// them.
    /// </summary>
    public class MediaSettings
    {
        /// <summary>
        /// Identifiers of the capture devices; null or empty when there is none.
        /// </summary>
        public string CaptureVideoDevice;
        public string CaptureAudioDevice;

        /// <summary>
        /// Names of the output formats of the capture engine; null gives the default format.
        /// </summary>
        public string CaptureVideoFormat;
        public string CaptureAudioFormat;

        public bool CaptureStreamVideo;
        public bool CaptureStreamAudio;
        public bool CaptureDV;
        public bool DisplayRecordingTimer;
        public bool useFFmpeg;

        /// <summary>
        /// Index of the quality in the capture page, 0 to 5.
        /// </summary>
        public int CaptureQuality;

        /// <summary>
        /// Volume of the recording, 0 to 100.
        /// </summary>
        public int CaptureVolume;

        /// <summary>
        /// Bitrates in kbps, frames per second and size ("640x480", empty for the device's own)
        /// of an FFmpeg capture.
        /// </summary>
        public int FFMPEGVideobitRate;
        public int FFMPEGAudioBitRate;
        public int FFMPEGFps;
        public string FFMPEGResolution;

        public Format OutputVideoFileFormat;
        public Format OutputAudioFileFormat;

        public MediaSettings()
        {
            this.CaptureStreamVideo = true;
            this.CaptureStreamAudio = true;
            this.CaptureDV = false;
            this.DisplayRecordingTimer = true;
            this.useFFmpeg = true;
            this.CaptureQuality = 1;
            this.CaptureVolume = 100;
            this.FFMPEGVideobitRate = 204;
            this.FFMPEGAudioBitRate = 128;
            this.FFMPEGFps = 25;
            this.FFMPEGResolution = string.Empty;
            this.OutputVideoFileFormat = MediaOutputExtension.MP4;
            this.OutputAudioFileFormat = MediaOutputExtension.MP3;
        }
    }
}
