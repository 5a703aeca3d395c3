using System.Xml.Serialization;

namespace Fenletor.CalvaZa.Core.Capture.Profile
{
    /// <summary>
    /// A stream of a capture profile: its type and its id.
    /// </summary>
    public class ProfileStream
    {
        [XmlAttribute("type")]
        public StreamType type;
        [XmlAttribute("id")]
        public int id;

        public ProfileStream(StreamType type, int id)
        {
            this.type = type;
            this.id = id;
        }
    }
}
