/*
 * Builds an XML document describing slides, with one element added per AddSlide call under a root
 * slides element. The constructor writes the declaration and the root with a count attribute. The
 * document keeps both the root and that attribute so each added slide can update the count. Each
 * slide element gets an id, a title and four child lists (images, keywords, transcripts and URL
 * resources), each with its own count attribute. Titles, keyword text, transcript text and link
 * text pass through StringUtils.stripNonValidXMLCharacters before they are written.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Fenletor.CalvaZa.Core.Resource;
using Microsoft.Office.Interop.PowerPoint;
using Fenletor.CalvaZa.Core.Utils.String;

namespace Fenletor.CalvaZa.Core
{
    public class XmlSlidesDocument : XmlDocument
    {
        private XmlNode root;
        /// <summary>
        /// Kept so AddSlide can rewrite the root's count without searching for it; count holds the
        /// same number as an integer.
        /// </summary>
        private XmlAttribute slidesCount;
        private int count;

        public XmlSlidesDocument()
            : base()
        {
            count = 0;
            // XmlDocument requires the declaration to be the first node, so it is appended before
            // the root.
            XmlDeclaration xmldecl = this.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            root = this.CreateElement("slides");
            slidesCount = this.CreateAttribute("count");
            slidesCount.Value = count.ToString();
            root.Attributes.Append(slidesCount);

            this.AppendChild(xmldecl);
            this.AppendChild(root);
        }

        /// <summary>
        /// The child lists are built before the slide is appended. The count uses pre-increment, so
        /// the first slide sets it to 1.
        /// </summary>
        public void AddSlide(Slide slide)
        {
            XmlElement slideNode = this.CreateElement("slide");
            XmlAttribute att;

            att = this.CreateAttribute("id");
            att.Value = slide.Identifier.ToString();
            slideNode.Attributes.Append(att);

            att = this.CreateAttribute("title");
            // Only the title is stripped here; the id is written as its ToString value.
            att.Value = StringUtils.stripNonValidXMLCharacters(slide.Title);
            slideNode.Attributes.Append(att);

            slideNode.AppendChild(this.CreateImagesElement(slide.Images));
            slideNode.AppendChild(this.CreateKeywordsElement(slide.Keywords));
            slideNode.AppendChild(this.CreateTranscriptsElement(slide));
            slideNode.AppendChild(this.CreateUrlsElement(slide.Urls));

            slidesCount.Value = (++count).ToString();
            root.AppendChild(slideNode);
        }

        protected XmlElement CreateImagesElement(List<SlideImage> images)
        {
            XmlElement imagesXml = this.CreateElement("images");
            XmlAttribute att = this.CreateAttribute("count");
            att.Value = images.Count.ToString();
            imagesXml.Attributes.Append(att);

            // The delegate reuses the outer att variable, but each attribute is created fresh
            // before it is appended.
            images.ForEach(delegate(SlideImage si)
            {
                XmlElement image = this.CreateElement("image");

                att = this.CreateAttribute("id");
                att.Value = si.Identifier.ToString();
                image.Attributes.Append(att);

                att = this.CreateAttribute("format");
                // The format is lowercased, and the relative path is written with forward slashes
                // (a\b.png becomes a/b.png). These values and the checksum engine and value are
                // written without stripping.
                att.Value = si.Format.ToString().ToLower();
                image.Attributes.Append(att);

                att = this.CreateAttribute("width");
                att.Value = si.Width.ToString();
                image.Attributes.Append(att);

                att = this.CreateAttribute("height");
                att.Value = si.Height.ToString();
                image.Attributes.Append(att);

                XmlElement file = this.CreateElement("file");
                XmlText text = this.CreateTextNode(si.RelativePath.Replace("\\", "/"));
                file.AppendChild(text);
                image.AppendChild(file);

                XmlElement checksum = this.CreateElement("checksum");

                att = this.CreateAttribute("engine");
                att.Value = si.ChecksumEngine;
                checksum.Attributes.Append(att);

                text = this.CreateTextNode(si.ChecksumValue);
                checksum.AppendChild(text);
                image.AppendChild(checksum);

                imagesXml.AppendChild(image);    
            });

            return imagesXml;
        }

        protected XmlElement CreateKeywordsElement(List<Keyword> keywords)
        {
            XmlElement keywordsXml = this.CreateElement("keywords");
            XmlAttribute att = this.CreateAttribute("count");
            att.Value = keywords.Count.ToString();
            keywordsXml.Attributes.Append(att);

            foreach (Keyword k in keywords)
            {
                XmlElement keyword = this.CreateElement("keyword");

                att = this.CreateAttribute("weight");
                att.Value = k.Weight.ToString();
                keyword.Attributes.Append(att);

                att = this.CreateAttribute("checked");
                // Booleans are written with ToString, so checked holds True or False; the URL list
                // does the same.
                att.Value = k.Synchronized.ToString();
                keyword.Attributes.Append(att);

                XmlText text = this.CreateTextNode(StringUtils.stripNonValidXMLCharacters(k.Text));
                keyword.AppendChild(text);

                keywordsXml.AppendChild(keyword);
            }

            return keywordsXml;
        }

        /// <summary>
        /// Before writing, the slide's last transcript is changed in place: if the whitespace after
        /// its last non-whitespace character holds no newline, two newlines are appended. Example:
        /// "Hello  " becomes "Hello  \n\n", while "Hello\n" is left as it is, so calling this again
        /// on the same slide adds nothing.
        /// </summary>
        protected XmlElement CreateTranscriptsElement(Slide slide)
        {
            List<Transcript> transcripts = slide.Transcripts;
            if (transcripts.Count > 0)
            {
                Transcript transcript = transcripts[transcripts.Count - 1];

                if (!transcript.Text.Substring(transcript.Text.TrimEnd().Length).Contains("\n"))
                    transcript.Text += "\n\n";
            }
            // The count is the number of transcripts; an empty list gives 0 and no children.
            XmlElement transcriptsXml = this.CreateElement("transcripts");
            XmlAttribute att = this.CreateAttribute("count");
            att.Value = transcripts.Count.ToString();
            transcriptsXml.Attributes.Append(att);

            foreach (Transcript transcript in transcripts)
            {
                XmlElement transcriptXml = this.CreateElement("transcript");
                att = this.CreateAttribute("id");
                att.Value = transcript.Identifier.ToString();
                transcriptXml.Attributes.Append(att);

                XmlText text = this.CreateTextNode(StringUtils.stripNonValidXMLCharacters(transcript.Text));
                transcriptXml.AppendChild(text);

                transcriptsXml.AppendChild(transcriptXml);
            }

            return transcriptsXml;
        }

        /// <summary>
        /// Each URL becomes a resource element of type url, wrapping one url element whose text is
        /// the link.
        /// </summary>
        protected XmlElement CreateUrlsElement(List<Resource.Url> urls)
        {
            XmlElement resourcesXml = this.CreateElement("resources");
            XmlAttribute att = this.CreateAttribute("count");
            att.Value = urls.Count.ToString();
            resourcesXml.Attributes.Append(att);

            foreach (Resource.Url url in urls)
            {
                XmlElement urlXml = this.CreateElement("resource");
                att = this.CreateAttribute("type");
                att.Value = "url";
                urlXml.Attributes.Append(att);

                XmlElement u = this.CreateElement("url");

                att = this.CreateAttribute("title");
                // The title falls back to the link when the text is null or empty.
                att.Value = StringUtils.stripNonValidXMLCharacters((url.Text == null || url.Text.Equals("")) ? url.Link : url.Text);
                u.Attributes.Append(att);

                att = this.CreateAttribute("checked");
                att.Value = url.Synchronized.ToString();
                u.Attributes.Append(att);

                XmlText text = this.CreateTextNode(StringUtils.stripNonValidXMLCharacters(url.Link));
                u.AppendChild(text);

                urlXml.AppendChild(u);
                resourcesXml.AppendChild(urlXml);
            }

            return resourcesXml;
        }
    }
}
