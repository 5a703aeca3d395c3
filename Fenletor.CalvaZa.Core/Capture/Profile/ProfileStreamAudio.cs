/*
 * Describes an audio stream in a profile, serialized as an XML stream element and tagged with the
 * audio type.
 */
namespace Fenletor.CalvaZa.Core.Capture.Profile
{
    using Fenletor.CalvaZa.Core;
    using System.Xml.Serialization;
    using DirectShowLib;

    [XmlRoot("stream")]
    public class ProfileStreamAudio : ProfileStream
    {
        public ProfileStreamAudio(int id)
            : base(StreamType.Audio, id)
        {
        }
    }
}
