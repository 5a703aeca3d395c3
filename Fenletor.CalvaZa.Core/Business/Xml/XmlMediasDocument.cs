/*
 * Builds an XML list of media under one <medias> root whose count attribute tracks how many
 * <media> elements have been added. The constructor writes the declaration and the empty root.
 * Each AddMedia call creates one <media> element, fills it through the private Build helpers,
 * raises the count and appends the element. The helpers only append to the element they are given,
 * so the order of calls in AddMedia fixes the order of children in the output.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Xml;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Model;


namespace Fenletor.CalvaZa.Core.Business.Xml
{
    using Media = Fenletor.CalvaZa.Core.Model.Media;
    using Stream = Fenletor.CalvaZa.Core.Model.Media.Stream;
    using VideoStream = Fenletor.CalvaZa.Core.Model.Media.VideoStream;
    using AudioStream = Fenletor.CalvaZa.Core.Model.Media.AudioStream;

    public class XmlMediasDocument : XmlDocument
    {
        /// <summary>
        /// The &lt;medias&gt; element created in the constructor. AddMedia appends every new media
        /// here and expects count to be its first attribute.
        /// </summary>
        XmlNode root;

        public XmlMediasDocument()
            : base()
        {

            // We want to insert an XML not tag (eg. <?xml ... ?>)
            XmlDeclaration xmldecl = this.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            // The declaration is appended before the root so that it is the first node of the
            // document, as XML requires.
            this.AppendChild(xmldecl);

            // Append the <medias> element, that contains all media.
            // Also append an attribute "count" to mentionn the current number of media
            // contained in the main channel.
            root = this.CreateElement("medias");
            // It starts at "0" and is the only attribute on the root, which lets AddMedia update
            // it by position.
            XmlAttribute count = this.CreateAttribute("count");
            count.Value = "0";
            root.Attributes.Append(count);

            this.AppendChild(root);
        }


        public void AddMedia(Media media)
        {
            // Every media gets a file attribute and a date child. Checksum, profile, duration and
            // streams are added only in the branch below, in that order.
            XmlElement mediaElement = this.CreateElement("media");
            BuildFileElement(media, mediaElement);
            BuildDate(media, mediaElement);
            // If we are importing media file to timecoder, we donnot send it's duration/profile name etc.
            if (!TimecoderAddIn.GetInstance().settings.internalSettings.ImportMedia)
            {
                BuildChecksum(media, mediaElement);
                BuildProfile(media, mediaElement);
                BuildDuration(media,mediaElement);
                BuildStreams(media,mediaElement);
            }
            // Add attribute to <medias> for new media
            root.Attributes.Item(0).Value = (Int32.Parse(root.Attributes["count"].Value) + 1).ToString();
            root.AppendChild(mediaElement);
        }

        private void BuildStreams(Media media, XmlElement mediaElement)
        {
            XmlElement streamsElement = this.CreateElement("streams");

            XmlAttribute countAttr = this.CreateAttribute("count");
            countAttr.Value = media.Streams.Count.ToString();
            streamsElement.Attributes.Append(countAttr);

            Int32 streamId = 0;
            foreach (Stream s in media.Streams) {
                XmlElement mediaStreamElement = this.CreateElement("stream");

                XmlAttribute idAttr = this.CreateAttribute("id");
                // Ids are 1-based and follow the order in which media.Streams enumerates: the
                // first stream gets "1" and the third gets "3".
                idAttr.Value = (++streamId).ToString();
                mediaStreamElement.Attributes.Append(idAttr);

                XmlAttribute typeAttr = this.CreateAttribute("type");

                // The checks use the runtime type, so a subclass of VideoStream or AudioStream
                // takes the matching branch. Any other stream is written with type Unknown and no
                // child elements.
                if (s is VideoStream)
                {
                    typeAttr.Value = "Video";

                    XmlElement width = this.CreateElement("width");
                    XmlElement height = this.CreateElement("height");
                    XmlElement vBitrate = this.CreateElement("bitrate");
                    XmlElement framerate = this.CreateElement("frameRate");

                    width.AppendChild(this.CreateTextNode((s as VideoStream).Width.ToString()));
                    height.AppendChild(this.CreateTextNode((s as VideoStream).Height.ToString()));
                    vBitrate.AppendChild(this.CreateTextNode((s as VideoStream).Bitrate.ToString()));
                    // The frame rate uses en-US formatting so the decimal separator is a dot
                    // whatever the machine culture: 29.97 stays "29.97" rather than "29,97".
                    // Width, height and bitrate use the current culture.
                    framerate.AppendChild(this.CreateTextNode((s as VideoStream).FrameRate.ToString(new CultureInfo("en-US"))));

                    mediaStreamElement.AppendChild(width);
                    mediaStreamElement.AppendChild(height);
                    mediaStreamElement.AppendChild(vBitrate);
                    mediaStreamElement.AppendChild(framerate);

                }
                else if (s is AudioStream)
                {
                    typeAttr.Value = "Audio";

                    XmlElement aBitrate = this.CreateElement("bitrate");
                    aBitrate.AppendChild(this.CreateTextNode((s as AudioStream).Bitrate.ToString()));

                    XmlElement aSamplingRate = this.CreateElement("samplingRate");
                    aSamplingRate.AppendChild(this.CreateTextNode((s as AudioStream).SamplingRate.ToString(new CultureInfo("en-US"))));

                    XmlElement aSamplingSize = this.CreateElement("samplingSize");
                    aSamplingSize.AppendChild(this.CreateTextNode((s as AudioStream).SamplingSize.ToString()));

                    XmlElement aChannels = this.CreateElement("channels");
                    aChannels.AppendChild(this.CreateTextNode((s as AudioStream).Channels.ToString()));

                    mediaStreamElement.AppendChild(aBitrate);
                    mediaStreamElement.AppendChild(aSamplingRate);
                    mediaStreamElement.AppendChild(aSamplingSize);
                    mediaStreamElement.AppendChild(aChannels);
                }
                else
                {
                    typeAttr.Value = "Unknown";
                }

                // The type attribute is appended after id, so it comes second even though it was
                // created first.
                mediaStreamElement.Attributes.Append(typeAttr);

                streamsElement.AppendChild(mediaStreamElement);
            }

            mediaElement.AppendChild(streamsElement);
        }

        private void BuildDuration(Media media, XmlElement mediaElement)
        {
            XmlElement durationElement = this.CreateElement("duration"); 
            durationElement.AppendChild(this.CreateTextNode(media.Duration.ToString()));
            mediaElement.AppendChild(durationElement);
        }

        private void BuildDate(Media media, XmlElement mediaElement)
        {
            XmlElement dateElement = this.CreateElement("date");
            // The "d" pattern with en-US culture gives a month/day/year short date, whatever the
            // machine's regional settings are.
            dateElement.AppendChild(this.CreateTextNode(media.Date.ToString("d", new CultureInfo("en-US"))));
            mediaElement.AppendChild(dateElement);
        }

        private void BuildProfile(Media media, XmlElement mediaElement)
        {
            XmlElement profileElement = this.CreateElement("profile");
            profileElement.AppendChild(this.CreateTextNode(media.ProfileName));
            mediaElement.AppendChild(profileElement);
        }

        private void BuildChecksum(Media media, XmlElement mediaElement)
        {
            XmlElement checksumElement = this.CreateElement("checksum");

            XmlAttribute checksumEngineAttr = this.CreateAttribute("engine");
            // The engine name comes from the runtime type of ChecksumEngine. Only these two
            // provider classes or their subclasses are recognised; any other hash object, or null,
            // gives "unknown".
            if (media.ChecksumEngine is MD5CryptoServiceProvider)
            {
                checksumEngineAttr.Value = "md5";
            }
            else if (media.ChecksumEngine is SHA1CryptoServiceProvider)
            {
                checksumEngineAttr.Value = "sha1";
            }
            else 
            {
                checksumEngineAttr.Value = "unknown";
            }
            checksumElement.Attributes.Append(checksumEngineAttr);

            checksumElement.AppendChild(this.CreateTextNode(media.Checksum));
            mediaElement.AppendChild(checksumElement);
        }

        private void BuildFileElement(Media media, XmlElement mediaElement)
        {
            XmlAttribute fileAttr = this.CreateAttribute("file");
            // The path is stored as an attribute rather than as a child element, and it is the
            // first attribute added to each media element.
            fileAttr.Value = media.File;

            mediaElement.Attributes.Append(fileAttr);
        }
    }
}
