/*
 * XML-serializable 'profiles' root holding a count attribute and a 'profile' element per stream;
 * AddStream appends a video or audio stream with the given id.
 */
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;

namespace Fenletor.CalvaZa.Core.Capture.Profile
{
    [XmlRoot("profiles")]
    internal class ProfileStreams
    {
        public ProfileStreams()
        {
            streams = new List<ProfileStream>();
        }

        [XmlAttribute("count")]
        public int count = 0;
        [XmlElement("profile")]
        public List<ProfileStream> streams;


        public void AddStream(StreamType type, int id)
        {
            // Incremented before the switch, so a type other than Video or Audio raises count
            // without adding a stream.
            count++;
            switch (type)
            {
                case StreamType.Video:
                    streams.Add(new ProfileStreamVideo(id));
                    break;
                case StreamType.Audio:
                    streams.Add(new ProfileStreamAudio(id));
                    break;
            }
        }
    }
}
