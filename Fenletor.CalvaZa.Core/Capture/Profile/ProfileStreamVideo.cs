/*
 * Describes a video stream in a capture profile, adding width, height and bitrate as XML elements
 * on top of the base stream data.
 */
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using System.Xml.Serialization;

namespace Fenletor.CalvaZa.Core.Capture.Profile
{
    [XmlRoot("stream")]
    public class ProfileStreamVideo:ProfileStream
    {
        [XmlElement]
        public int width;
        [XmlElement]
        public int height;
        [XmlElement]
        public int bitrate;

        public ProfileStreamVideo(int id)
            : base(StreamType.Video, id)
        {
        }
    }
}
