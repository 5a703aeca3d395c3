using System;
using System.Runtime.InteropServices;

using WindowsMediaLib;
using WindowsMediaLib.Defs;

namespace Fenletor.CalvaZa.Capture.DirectShow.WindowsMediaFormat
{
    /// <summary>
    /// Finds the formats a Windows Media codec offers.
    /// </summary>
    public class WindowsMediaFormatWM9FormatsProvider
    {
        /// <summary>
        /// Returns the index of the codec's constant bitrate format that has the sampling rate (Hz)
        /// and the channels asked for and the bitrate nearest to the one asked for (kbit/s). These
        /// are the formats AsfProfileBuilder picks from when audio is not VBR.
        /// </summary>
        /// <exception cref="CaptureException">The codec has no format with that sampling rate and
        /// number of channels.</exception>
        public int GetAudioFormat(Guid majorType, int codecIndex, int bitrate, int samplingRate, int channels)
        {
            IWMProfileManager manager;
            WMUtils.WMCreateProfileManager(out manager);
            try
            {
                IWMCodecInfo3 codecInfo = manager as IWMCodecInfo3;
                // A new profile manager enumerates the constant bitrate formats.
                int count;
                codecInfo.GetCodecFormatCount(majorType, codecIndex, out count);

                int bestIndex = -1;
                long bestGap = long.MaxValue;
                for (int index = 0; index < count; index++)
                {
                    IWMStreamConfig config;
                    codecInfo.GetCodecFormat(majorType, codecIndex, index, out config);
                    int formatBitrate;
                    config.GetBitrate(out formatBitrate);

                    // The first call gives the size of the media type and its format block.
                    IWMMediaProps props = config as IWMMediaProps;
                    int size = 0;
                    props.GetMediaType(null, ref size);
                    AMMediaType mediaType = new AMMediaType();
                    mediaType.formatSize = size;
                    props.GetMediaType(mediaType, ref size);
                    WaveFormatEx wave = (WaveFormatEx) Marshal.PtrToStructure(mediaType.formatPtr, typeof(WaveFormatEx));
                    Marshal.ReleaseComObject(config);

                    if (wave.nSamplesPerSec != samplingRate || wave.nChannels != channels)
                        continue;
                    // Format bitrates are in bit/s and not round (e.g. 128016 for 128 kbit/s).
                    long gap = Math.Abs(formatBitrate - bitrate * 1000L);
                    if (gap < bestGap)
                    {
                        bestGap = gap;
                        bestIndex = index;
                    }
                }
                if (bestIndex < 0)
                    throw new CaptureException("The Windows Media audio codec " + codecIndex + " has no format for "
                        + samplingRate + " Hz and " + channels + " channel(s).");
                return bestIndex;
            }
            finally
            {
                Marshal.ReleaseComObject(manager);
            }
        }
    }
}
