/*
 * Holds capture and startup settings as public fields, with no logic tying one field to another.
 * The parameterless constructor fills in defaults, including one image size and five sized capture
 * profiles, while the full constructor copies each argument into the field of the same name.
 * Callers read and change the fields directly.
 */
using System;
using System.Drawing;

namespace Fenletor.CalvaZa.Core.SettingsAddon
{
	/// <summary>
	/// Marked Serializable with public fields and a parameterless constructor, so stored settings
	/// can be read back in.
	/// </summary>
	[Serializable()]
	public class InternalSettings
	{
		public bool CheckUpdateAtStartup;
		public bool CaptureMedia;
		/// <summary>
		/// ImageHeight and ImageWidth are separate from the profile sizes, so changing a profile
		/// does not change the image size.
		/// </summary>
		public int ImageHeight;
		public int ImageWidth;
		public bool ImportMedia;
        public int LastOptionsPanel;

        /// <summary>
        /// This declaration order is the full constructor's parameter order and mixes the profiles
        /// together, so a new field must be added in matching positions in both.
        /// </summary>
        public int CaptureProfileLargeVideoBitrate;
        public Size CaptureProfileLargeSize;
        public int CaptureProfileHDVideoBitrate;
        public Size CaptureProfileHDSize;
        public int CaptureProfileHDPlusVideoBitrate;
        /// <summary>
        /// The Lower profile has its own audio and video bitrate but no size field, unlike Low,
        /// Medium, Large, HD and HD+.
        /// </summary>
        public int CaptureProfileLowerAudioBitrate;
        public int CaptureProfileLowerVideoBitrate;
        public Size CaptureProfileLowSize;
        public int CaptureProfileMediumVideoBitrate;
        public Size CaptureProfileMediumSize;
        public int CaptureProfileLowVideoBitrate;
        public Size CaptureProfileHDPlusSize;
        public int CaptureProfileHDAudioBitrate;
        /// <summary>
        /// Only Lower and HD have their own audio bitrate; this is the one other audio bitrate
        /// field.
        /// </summary>
        public int CaptureProfileAudioBitrate;
        public int CaptureProfileAudioChannels;
        public int CaptureProfileAudioSamplingRate;
        public int CaptureProfileFrameRate;

        /// <summary>
        /// Capture profile defaults: sizes go from 320x240 up to 1440x1080, all at 4:3. Video
        /// bitrates rise with size, from 204 for Low to 1372 for HD+.
        /// </summary>
        public InternalSettings()
		{
			this.CheckUpdateAtStartup = true;
			this.CaptureMedia = true;
			// The default 960x720 image matches the HD profile size set below, but the two values
			// are independent.
			this.ImageHeight = 720;
			this.ImageWidth = 960;
			this.ImportMedia = false;
            this.LastOptionsPanel = 0;

            // Lower is the only profile whose audio default (80) is above its video default (70).
            this.CaptureProfileLowerAudioBitrate = 80;
            this.CaptureProfileLowerVideoBitrate = 70;
            this.CaptureProfileLowVideoBitrate = 204;
            // The sizes step up by 1.5, 1.33, 1.5 and 1.5 times in width. Pixel count grows from
            // 76,800 for Low to 1,555,200 for HD+, about 20 times, while the video bitrate grows
            // only about 6.7 times (204 to 1372).
            this.CaptureProfileLowSize = new Size(320, 240);
            this.CaptureProfileMediumVideoBitrate = 404;
            this.CaptureProfileMediumSize = new Size(480, 360);
            this.CaptureProfileLargeVideoBitrate = 654;
            this.CaptureProfileLargeSize = new Size(640, 480);
            this.CaptureProfileHDVideoBitrate = 872;
            this.CaptureProfileHDAudioBitrate = 192;
            this.CaptureProfileHDSize = new Size(960, 720);
            this.CaptureProfileHDPlusVideoBitrate = 1372;
            this.CaptureProfileHDPlusSize = new Size(1440, 1080);
            // The shared audio default of 128 lies between the Lower value of 80 and the HD value
            // of 192.
            this.CaptureProfileAudioBitrate = 128;
            this.CaptureProfileAudioChannels = 2;
            // The standard 44.1 kHz of audio.
            this.CaptureProfileAudioSamplingRate = 44100;
            this.CaptureProfileFrameRate = 25;
        }

        /// <summary>
        /// Takes every field in the order they are declared, not the order the default constructor
        /// sets them; check that the arguments line up when calling it.
        /// </summary>
        public InternalSettings(bool CheckUpdateAtStartup, bool CaptureMedia, int ImageHeight, int ImageWidth, bool ImportMedia, int LastOptionsPanel, int CaptureProfileLargeVideoBitrate, Size CaptureProfileLargeSize, int CaptureProfileHDVideoBitrate, Size CaptureProfileHDSize, int CaptureProfileHDPlusVideoBitrate, int CaptureProfileLowerAudioBitrate, int CaptureProfileLowerVideoBitrate, Size CaptureProfileLowSize, int CaptureProfileMediumVideoBitrate, Size CaptureProfileMediumSize, int CaptureProfileLowVideoBitrate, Size CaptureProfileHDPlusSize, int CaptureProfileHDAudioBitrate, int CaptureProfileAudioBitrate, int CaptureProfileAudioChannels, int CaptureProfileAudioSamplingRate, int CaptureProfileFrameRate)
        {
            // Each argument is stored without any check, so zero or negative sizes, bitrates,
            // rates or channel counts are kept as given.
            this.CheckUpdateAtStartup = CheckUpdateAtStartup;
            this.CaptureMedia = CaptureMedia;
            this.ImageHeight = ImageHeight;
            this.ImageWidth = ImageWidth;
            this.ImportMedia = ImportMedia;
            this.LastOptionsPanel = LastOptionsPanel;

            this.CaptureProfileLargeVideoBitrate = CaptureProfileLargeVideoBitrate;
            // Size is a value type, so the field keeps its own copy and later changes to the
            // caller's variable do not reach it.
            this.CaptureProfileLargeSize = CaptureProfileLargeSize;
            this.CaptureProfileHDVideoBitrate = CaptureProfileHDVideoBitrate;
            this.CaptureProfileHDSize = CaptureProfileHDSize;
            this.CaptureProfileHDPlusVideoBitrate = CaptureProfileHDPlusVideoBitrate;
            this.CaptureProfileLowerAudioBitrate = CaptureProfileLowerAudioBitrate;
            this.CaptureProfileLowerVideoBitrate = CaptureProfileLowerVideoBitrate;
            this.CaptureProfileLowSize = CaptureProfileLowSize;
            this.CaptureProfileMediumVideoBitrate = CaptureProfileMediumVideoBitrate;
            this.CaptureProfileMediumSize = CaptureProfileMediumSize;
            this.CaptureProfileLowVideoBitrate = CaptureProfileLowVideoBitrate;
            this.CaptureProfileHDPlusSize = CaptureProfileHDPlusSize;
            this.CaptureProfileHDAudioBitrate = CaptureProfileHDAudioBitrate;
            this.CaptureProfileAudioBitrate = CaptureProfileAudioBitrate;
            this.CaptureProfileAudioChannels = CaptureProfileAudioChannels;
            this.CaptureProfileAudioSamplingRate = CaptureProfileAudioSamplingRate;
            this.CaptureProfileFrameRate = CaptureProfileFrameRate;
        }
	}
}
