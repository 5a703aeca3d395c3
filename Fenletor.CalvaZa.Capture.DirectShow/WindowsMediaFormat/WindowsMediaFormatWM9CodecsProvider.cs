using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using WindowsMediaLib;
using WindowsMediaLib.Defs;

namespace Fenletor.CalvaZa.Capture.DirectShow.WindowsMediaFormat
{
    /// <summary>
    /// Lists the codecs of the Windows Media Format runtime, in the runtime's order: a codec's
    /// position is the codec index that profiles are built with.
    /// </summary>
    public class WindowsMediaFormatWM9CodecsProvider : IWM9CodecsProvider
    {
        public List<IWM9AudioCodec> GetAudioCodecs()
        {
            List<string> names = GetCodecNames(MediaType.Audio);
            List<IWM9AudioCodec> codecs = new List<IWM9AudioCodec>(names.Count);
            for (int index = 0; index < names.Count; index++)
                codecs.Add(new WindowsMediaFormatWM9AudioCodec(index, names[index]));
            return codecs;
        }

        public List<IWM9VideoCodec> GetVideoCodecs()
        {
            List<string> names = GetCodecNames(MediaType.Video);
            List<IWM9VideoCodec> codecs = new List<IWM9VideoCodec>(names.Count);
            for (int index = 0; index < names.Count; index++)
                codecs.Add(new WindowsMediaFormatWM9VideoCodec(index, names[index]));
            return codecs;
        }

        /// <summary>
        /// The names of the codecs of a major type, by codec index.
        /// </summary>
        private List<string> GetCodecNames(Guid majorType)
        {
            IWMProfileManager manager;
            WMUtils.WMCreateProfileManager(out manager);
            try
            {
                IWMCodecInfo3 codecInfo = manager as IWMCodecInfo3;
                int count;
                codecInfo.GetCodecInfoCount(majorType, out count);
                List<string> names = new List<string>(count);
                for (int index = 0; index < count; index++)
                {
                    // The first call gives the length of the name, terminator included.
                    int length = 0;
                    codecInfo.GetCodecName(majorType, index, null, ref length);
                    StringBuilder name = new StringBuilder(length);
                    codecInfo.GetCodecName(majorType, index, name, ref length);
                    names.Add(name.ToString());
                }
                return names;
            }
            finally
            {
                Marshal.ReleaseComObject(manager);
            }
        }
    }
}
