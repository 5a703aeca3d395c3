/*
 * Builds an XML document with an "events" root that carries a running count attribute. Each
 * AddEvent call appends an "event" element with type and timecode attributes. Slide-show,
 * animation-show and transcript events also get child elements with their ids. The constructor
 * creates the declaration, the root and its count attribute, which AddEvent depends on.
 */
using System;
using System.Linq;

namespace Fenletor.CalvaZa.Core
{
    public class XmlTimecodesDocument : System.Xml.XmlDocument
    {
        /// <summary>
        /// The "events" element that every AddEvent call appends to.
        /// </summary>
        System.Xml.XmlNode root;
        public XmlTimecodesDocument()
        {
            // The declaration is appended before the root, so it is the document's first node, as
            // XML requires.
            System.Xml.XmlDeclaration xmldecl = this.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            root = this.CreateElement("events");

            System.Xml.XmlAttribute attrib;
            // Count starts at "0" and is the root's first attribute; AddEvent writes to it by
            // position.
            attrib = this.CreateAttribute("count");
            attrib.Value = "0";
            root.Attributes.Append(attrib);

            this.AppendChild(xmldecl);
            this.AppendChild(root);
        }

        public void AddEvent(Event e, int timecode)
        {
            System.Xml.XmlElement eventElement = this.CreateElement("event");
            System.Xml.XmlAttribute attrib;
            attrib = this.CreateAttribute("type");
            // Writes the enum member name, such as "SlideShow".
            attrib.Value = e.Type.ToString();
            eventElement.Attributes.Append(attrib);

            attrib = this.CreateAttribute("timecode");
            attrib.Value = timecode.ToString();
            eventElement.Attributes.Append(attrib);

            switch (e.Type)
            {
                case EventType.SlideShow:
                    // The cast yields null if the event's class does not match its Type, and the
                    // SlideId access below then throws NullReferenceException.
                    SlideShowEvent ss = e as SlideShowEvent;

                    System.Xml.XmlElement slideIdElement = this.CreateElement("slideId");
                    System.Xml.XmlText slideIdTxt = this.CreateTextNode(ss.SlideId.ToString());
                    slideIdElement.AppendChild(slideIdTxt);

                    System.Xml.XmlElement imageIdElement = this.CreateElement("imageId");
                    slideIdTxt = this.CreateTextNode(ss.ImageId.ToString());
                    imageIdElement.AppendChild(slideIdTxt);


                    eventElement.AppendChild(slideIdElement);
                    eventElement.AppendChild(imageIdElement);
                    break;
                // Writes the same slideId and imageId children as a slide-show event.
                case EventType.AnimationShow:
                    AnimationShowEvent ase = e as AnimationShowEvent;

                    System.Xml.XmlElement aslslideIdElement = this.CreateElement("slideId");
                    System.Xml.XmlText aslslideIdTxt = this.CreateTextNode(ase.SlideId.ToString());
                    aslslideIdElement.AppendChild(aslslideIdTxt);

                    System.Xml.XmlElement aslimageIdElement = this.CreateElement("imageId");
                    aslslideIdTxt = this.CreateTextNode(ase.ImageId.ToString());
                    aslimageIdElement.AppendChild(aslslideIdTxt);

                    eventElement.AppendChild(aslslideIdElement);
                    eventElement.AppendChild(aslimageIdElement);
                    break;
                // Writes a transcriptId child where the other cases write imageId.
                case EventType.Transcript:
                    TranscriptEvent tsc = e as TranscriptEvent;

                    System.Xml.XmlElement slideIdElement_Tsc = this.CreateElement("slideId");
                    System.Xml.XmlText slideIdTxt_Tsc = this.CreateTextNode(tsc.SlideId.ToString());
                    slideIdElement_Tsc.AppendChild(slideIdTxt_Tsc);

                    System.Xml.XmlElement transcriptIdElement_Tsc = this.CreateElement("transcriptId");
                    System.Xml.XmlText transcriptIdTxt_Tsc = this.CreateTextNode(tsc.TranscriptId.ToString());
                    transcriptIdElement_Tsc.AppendChild(transcriptIdTxt_Tsc);


                    eventElement.AppendChild(slideIdElement_Tsc);
                    eventElement.AppendChild(transcriptIdElement_Tsc);
                    break;
                // Other event types keep only their type and timecode attributes, but they are
                // still counted.
                default:
                    break;
            }
            // Parses the current count, adds one and writes it back through Item(0), which is the
            // count attribute the constructor added first. For example, "2" becomes "3".
            this.root.Attributes.Item(0).Value = ((int.Parse(this.root.Attributes["count"].Value)) + 1).ToString();
            this.root.AppendChild(eventElement);
        }
    }
}
