// Stand-in for Microsoft.Office.Interop.PowerPoint.Slide, SlideRange (a notes page), Comments,
// Comment and Hyperlinks, read from a slide part of the .pptx; Export draws the slide's text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using D = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Slide
    {
        private const string Namespaces = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        private const string NotesBodyXml = "<p:sp " + Namespaces + "><p:nvSpPr><p:cNvPr id=\"3\" name=\"Notes Placeholder 2\"/><p:cNvSpPr/><p:nvPr><p:ph type=\"body\" idx=\"1\"/></p:nvPr></p:nvSpPr><p:spPr/><p:txBody><a:bodyPr/><a:lstStyle/><a:p/></p:txBody></p:sp>";
        private const string NotesXml = "<p:notes " + Namespaces + "><p:cSld><p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/></p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:notes>";

        internal readonly string relationshipId;
        internal readonly int clickCount;
        private readonly Shape notes;
        private bool notesChanged;

        internal Slide(Presentation presentation, int index, int number, int id, string relationshipId, SlidePart part, Dictionary<uint, P.CommentAuthor> authors)
        {
            Presentation = presentation;
            SlideIndex = index;
            SlideNumber = number;
            SlideID = id;
            this.relationshipId = relationshipId;
            string name = part.Slide.CommonSlideData.Name;
            Name = string.IsNullOrEmpty(name) ? "Slide" + index : name;
            Shapes = new Shapes(Shapes.Read(part.Slide.CommonSlideData.ShapeTree, part.SlideLayoutPart, AddressOf(part)));

            List<Hyperlink> hyperlinks = new List<Hyperlink>();
            foreach (Shape shape in Shapes)
            {
                if (shape.address != null)
                    hyperlinks.Add(new Hyperlink(shape.address, ""));
                if (shape.body != null)
                    foreach (TextPiece piece in shape.body.pieces)
                        if (piece.Address != null)
                            hyperlinks.Add(new Hyperlink(piece.Address, piece.Text));
            }
            Hyperlinks = new Hyperlinks(hyperlinks);

            List<Comment> comments = new List<Comment>();
            if (part.SlideCommentsPart != null)
                foreach (P.Comment comment in part.SlideCommentsPart.CommentList.Elements<P.Comment>())
                {
                    P.CommentAuthor author;
                    authors.TryGetValue(comment.AuthorId.Value, out author);
                    comments.Add(new Comment(comment.Text == null ? "" : comment.Text.Text, author == null ? "" : author.Name.Value));
                }
            Comments = new Comments(comments);

            // The click builds: the animation effects started by a click.
            clickCount = part.Slide.Timing == null ? 0 : part.Slide.Timing.Descendants<P.CommonTimeNode>()
                .Count(n => n.NodeType != null && n.NodeType.InnerText == "clickEffect");

            // A notes page always has a body placeholder, whose text is the notes.
            List<Shape> notesShapes = part.NotesSlidePart == null ? new List<Shape>()
                : Shapes.Read(part.NotesSlidePart.NotesSlide.CommonSlideData.ShapeTree, null, AddressOf(part.NotesSlidePart));
            notes = notesShapes.Find(s => s.kind == "body");
            if (notes == null)
            {
                if (!notesShapes.Exists(s => s.kind == "sldImg"))
                    notesShapes.Insert(0, new Shape("Slide Image Placeholder 1", MsoShapeType.msoPlaceholder, "sldImg", new float[4], null, null));
                notes = new Shape("Notes Placeholder 2", MsoShapeType.msoPlaceholder, "body", new float[4], new TextBody(null, 12, null), null);
                notesShapes.Add(notes);
            }
            notes.body.changed = () => { notesChanged = true; Presentation.Saved = MsoTriState.msoFalse; };
            NotesPage = new SlideRange(new Shapes(notesShapes));
        }

        private static Func<string, string> AddressOf(OpenXmlPart part)
        {
            return id =>
            {
                HyperlinkRelationship link = part.HyperlinkRelationships.FirstOrDefault(h => h.Id == id);
                return link == null ? null : link.Uri.OriginalString;
            };
        }

        public Presentation Presentation { get; private set; }

        /// <summary>The number shown on the slide (the index from the presentation's first slide number).</summary>
        public int SlideNumber { get; private set; }

        /// <summary>1-based position in the presentation.</summary>
        public int SlideIndex { get; private set; }

        public int SlideID { get; private set; }

        public string Name { get; private set; }

        public Shapes Shapes { get; private set; }

        public SlideRange NotesPage { get; private set; }

        public Comments Comments { get; private set; }

        public Hyperlinks Hyperlinks { get; private set; }

        /// <summary>
        /// Saves an image of the slide's text (white background, each text shape's runs in its
        /// place with their size, bold, italic, underline; hyperlinks in blue). Without a size, the
        /// slide at 96 dpi.
        /// </summary>
        public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0)
        {
            ImageFormat format;
            switch (FilterName.ToUpperInvariant())
            {
                case "PNG": format = ImageFormat.Png; break;
                case "JPG": case "JPEG": format = ImageFormat.Jpeg; break;
                case "GIF": format = ImageFormat.Gif; break;
                case "BMP": format = ImageFormat.Bmp; break;
                case "TIF": case "TIFF": format = ImageFormat.Tiff; break;
                default: throw new COMException("Slide.Export : Unknown filter " + FilterName);
            }
            float width = Presentation.PageSetup.SlideWidth;
            float height = Presentation.PageSetup.SlideHeight;
            if (ScaleWidth <= 0 && ScaleHeight <= 0)
                ScaleWidth = (int)Math.Round(width * 96 / 72);
            if (ScaleWidth <= 0)
                ScaleWidth = (int)Math.Round(ScaleHeight * width / height);
            if (ScaleHeight <= 0)
                ScaleHeight = (int)Math.Round(ScaleWidth * height / width);

            using (Bitmap bitmap = new Bitmap(ScaleWidth, ScaleHeight))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    // From here on one unit is one point of the slide.
                    g.ScaleTransform(ScaleWidth / width, ScaleHeight / height);
                    foreach (Shape shape in Shapes)
                        if (shape.body != null)
                            DrawText(g, shape);
                }
                bitmap.Save(FileName, format);
            }
        }

        /// <summary>Lays the runs out word by word from the shape's top left, wrapping at its width.</summary>
        private static void DrawText(Graphics g, Shape shape)
        {
            const float inset = 7.2f;
            float left = shape.Left + inset;
            float right = shape.Left + shape.Width - inset;
            float x = left;
            float y = shape.Top + inset / 2;
            float line = 0;
            StringFormat measure = new StringFormat(StringFormat.GenericTypographic);
            measure.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            foreach (TextPiece piece in shape.body.pieces)
            {
                FontStyle style = (piece.Bold ? FontStyle.Bold : 0) | (piece.Italic ? FontStyle.Italic : 0);
                Brush brush = piece.Address != null ? Brushes.Blue : Brushes.Black;
                using (System.Drawing.Font font = new System.Drawing.Font(FontFamily.GenericSansSerif, piece.Size, style, GraphicsUnit.Pixel))
                {
                    foreach (Match word in Regex.Matches(piece.Text, @"[\r\v]|[^\s]+[^\S\r\v]*|[^\S\r\v]+"))
                    {
                        if (word.Value == "\r" || word.Value == "\v")
                        {
                            y += line == 0 ? piece.Size * 1.2f : line;
                            x = left;
                            line = 0;
                            continue;
                        }
                        SizeF size = g.MeasureString(word.Value, font, PointF.Empty, measure);
                        if (x + size.Width > right && x > left)
                        {
                            y += line;
                            x = left;
                            line = 0;
                        }
                        g.DrawString(word.Value, font, brush, x, y, measure);
                        if (piece.Underline || piece.Address != null)
                        {
                            float underline = y + piece.Size * 1.05f;
                            using (Pen pen = new Pen(brush, piece.Size / 15))
                                g.DrawLine(pen, x, underline, x + g.MeasureString(word.Value.TrimEnd(), font, PointF.Empty, measure).Width, underline);
                        }
                        x += size.Width;
                        line = Math.Max(line, piece.Size * 1.2f);
                    }
                }
            }
        }

        /// <summary>Writes the notes text, if it was changed, into the notes page of the slide part.</summary>
        internal void SaveNotes(PresentationPart presentationPart, SlidePart part)
        {
            if (!notesChanged)
                return;
            NotesSlidePart notesPart = part.NotesSlidePart;
            if (notesPart == null)
            {
                notesPart = part.AddNewPart<NotesSlidePart>();
                notesPart.NotesSlide = new P.NotesSlide(NotesXml);
                if (presentationPart.NotesMasterPart != null)
                    notesPart.AddPart(presentationPart.NotesMasterPart);
                notesPart.AddPart(part);
            }
            P.ShapeTree tree = notesPart.NotesSlide.CommonSlideData.ShapeTree;
            P.Shape body = tree.Elements<P.Shape>().FirstOrDefault(s => s.Descendants<P.PlaceholderShape>().Any(
                ph => ph.Type != null && ph.Type.InnerText == "body"));
            if (body == null)
                body = tree.AppendChild(new P.Shape(NotesBodyXml));
            if (body.TextBody == null)
                body.AppendChild(new P.TextBody(new D.BodyProperties(), new D.ListStyle()));
            body.TextBody.RemoveAllChildren<D.Paragraph>();
            foreach (string text in notes.body.Text.Split('\r'))
            {
                D.Paragraph paragraph = new D.Paragraph();
                string[] lines = text.Split('\v');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                        paragraph.AppendChild(new D.Break());
                    if (lines[i] != "")
                        paragraph.AppendChild(new D.Run(new D.Text(lines[i])));
                }
                body.TextBody.AppendChild(paragraph);
            }
            notesChanged = false;
        }
    }

    /// <summary>A range of slides; here the notes page of a slide.</summary>
    public class SlideRange
    {
        internal SlideRange(Shapes shapes)
        {
            Shapes = shapes;
        }

        public Shapes Shapes { get; private set; }
    }

    public class Comments : IEnumerable
    {
        private readonly List<Comment> comments;

        internal Comments(List<Comment> comments)
        {
            this.comments = comments;
        }

        public int Count
        {
            get { return comments.Count; }
        }

        public Comment this[int Index]
        {
            get { return comments[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return comments.GetEnumerator();
        }
    }

    public class Comment
    {
        internal Comment(string text, string author)
        {
            Text = text;
            Author = author;
        }

        public string Text { get; private set; }

        public string Author { get; private set; }
    }

    public class Hyperlinks : IEnumerable
    {
        private readonly List<Hyperlink> hyperlinks;

        internal Hyperlinks(List<Hyperlink> hyperlinks)
        {
            this.hyperlinks = hyperlinks;
        }

        public int Count
        {
            get { return hyperlinks.Count; }
        }

        public Hyperlink this[int Index]
        {
            get { return hyperlinks[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return hyperlinks.GetEnumerator();
        }
    }
}
