using System.Collections.Generic;
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Capture.Format;
using Fenletor.CalvaZa.Capture.DirectShow.Format.Asf;
using Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    /// <summary>
    /// Gives the output formats of the DirectShow capture: Windows Media video and audio, MP4
    /// video and AAC audio.
    /// </summary>
    public class DirectShowOutputFormatFactory : IOutputFormatFactory
    {
        public IEnumerable<OutputFormat> GetOutputFormats()
        {
            return new List<OutputFormat>() {
                new WmvDirectShowOutputFormat(),
                new WmaDirectShowOutputFormat(),
                new Mp4DirectShowOutputFormat(),
                new AacDirectShowOutputFormat()
            };
        }

        /// <summary>
        /// Returns the format whose name is given, or null when no format has that name.
        /// </summary>
        public OutputFormat GetOutputFormat(string name)
        {
            foreach (OutputFormat format in GetOutputFormats())
            {
                if (format.GetName().Equals(name))
                    return format;
            }
            return null;
        }

        public OutputFormat GetDefaultVideoFormat()
        {
            return new WmvDirectShowOutputFormat();
        }

        public OutputFormat GetDefaultAudioFormat()
        {
            return new WmaDirectShowOutputFormat();
        }
    }
}
