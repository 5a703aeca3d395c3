// Stand-in for Microsoft.Office.Interop.PowerPoint.Slide, SlideRange (a notes page), Comments and
// Comment, read from a slide part of the .pptx; Export draws the slide's text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Reads one slide part's shapes, comments and notes page when the presentation opens, and
    /// counts its click effects. Export draws only the text of its shapes on white, without
    /// pictures, fills, lines or theme, where PowerPoint's Export renders the whole slide as it
    /// appears.
    /// </summary>
    public class Slide
    {
        internal readonly int clickCount;

        internal Slide(Presentation presentation, int index, int number, SlidePart part)
        {
            Presentation = presentation;
            SlideIndex = index;
            SlideNumber = number;
            Shapes = new Shapes(Shapes.Read(part.Slide.CommonSlideData.ShapeTree, part.SlideLayoutPart, AddressOf(part)));

            List<Comment> comments = new List<Comment>();
            if (part.SlideCommentsPart != null)
                foreach (P.Comment comment in part.SlideCommentsPart.CommentList.Elements<P.Comment>())
                    comments.Add(new Comment(comment.Text == null ? "" : comment.Text.Text));
            Comments = new Comments(comments);

            // The click builds: the animation effects started by a click.
            clickCount = part.Slide.Timing == null ? 0 : part.Slide.Timing.Descendants<P.CommonTimeNode>()
                .Count(n => n.NodeType != null && n.NodeType.InnerText == "clickEffect");

            // A notes page always has a body placeholder, whose text is the notes.
            List<Shape> notesShapes = part.NotesSlidePart == null ? new List<Shape>()
                : Shapes.Read(part.NotesSlidePart.NotesSlide.CommonSlideData.ShapeTree, null, AddressOf(part.NotesSlidePart));
            if (!notesShapes.Exists(s => s.kind == "body"))
            {
                if (!notesShapes.Exists(s => s.kind == "sldImg"))
                    notesShapes.Insert(0, new Shape("Slide Image Placeholder 1", "sldImg", new float[4], null));
                notesShapes.Add(new Shape("Notes Placeholder 2", "body", new float[4], new TextBody(null, 12, null)));
            }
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

        public Shapes Shapes { get; private set; }

        public SlideRange NotesPage { get; private set; }

        public Comments Comments { get; private set; }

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
                // Every run uses the generic sans-serif family at its own size, whatever typeface
                // the file names, unlike PowerPoint, which draws the slide's own fonts.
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

        public IEnumerator GetEnumerator()
        {
            return comments.GetEnumerator();
        }
    }

    /// <summary>
    /// Only the text is read. PowerPoint's Comment also gives the author, the author's initials,
    /// and the date and time.
    /// </summary>
    public class Comment
    {
        internal Comment(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
