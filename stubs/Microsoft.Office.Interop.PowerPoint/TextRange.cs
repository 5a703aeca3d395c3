// Stand-in for Microsoft.Office.Interop.PowerPoint.TextFrame, TextRange, Font, ActionSettings,
// ActionSetting and Hyperlink: a shape's text, read from the .pptx into runs kept in memory.
using System;
using System.Collections.Generic;
using System.Text;
using DocumentFormat.OpenXml;
using Microsoft.Office.Core;
using D = DocumentFormat.OpenXml.Drawing;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>A run of text with one formatting, or "\r", the end of a paragraph.</summary>
    internal class TextPiece
    {
        internal string Text;
        internal bool Bold;
        internal bool Italic;
        internal bool Underline;
        internal float Size;
        internal string Address;
    }

    /// <summary>The text of one shape.</summary>
    internal class TextBody
    {
        internal readonly List<TextPiece> pieces = new List<TextPiece>();
        internal readonly float defaultSize;

        /// <param name="address">gives the target of a hyperlink relationship id.</param>
        internal TextBody(OpenXmlElement txBody, float defaultSize, Func<string, string> address)
        {
            this.defaultSize = defaultSize;
            if (txBody == null)
                return;
            bool first = true;
            foreach (D.Paragraph paragraph in txBody.Elements<D.Paragraph>())
            {
                if (!first)
                    Add("\r", null, null);
                first = false;
                foreach (OpenXmlElement e in paragraph.ChildElements)
                {
                    if (e is D.Run)
                        Add(((D.Run)e).Text == null ? "" : ((D.Run)e).Text.Text, ((D.Run)e).RunProperties, address);
                    else if (e is D.Field)
                        Add(((D.Field)e).Text == null ? "" : ((D.Field)e).Text.Text, ((D.Field)e).RunProperties, address);
                    else if (e is D.Break)
                        Add("\v", ((D.Break)e).RunProperties, address);
                }
            }
        }

        private void Add(string text, D.RunProperties properties, Func<string, string> address)
        {
            TextPiece piece = new TextPiece() { Text = text, Size = defaultSize };
            if (properties != null)
            {
                // Only the run's own properties are read. Bold, italic, underline and size set by
                // the paragraph, placeholder or master are not inherited, so such text reads as
                // plain at the default size here, whereas PowerPoint reports the effective
                // formatting.
                piece.Bold = properties.Bold != null && properties.Bold.Value;
                piece.Italic = properties.Italic != null && properties.Italic.Value;
                piece.Underline = properties.Underline != null && properties.Underline.Value != D.TextUnderlineValues.None;
                if (properties.FontSize != null)
                    piece.Size = properties.FontSize.Value / 100f;
                D.HyperlinkOnClick link = properties.GetFirstChild<D.HyperlinkOnClick>();
                if (link != null && link.Id != null)
                    piece.Address = address(link.Id.Value);
            }
            // PowerPoint's runs are the longest stretches of one formatting.
            TextPiece last = pieces.Count == 0 ? null : pieces[pieces.Count - 1];
            if (last != null && last.Text != "\r" && text != "\r" && last.Bold == piece.Bold && last.Italic == piece.Italic
                && last.Underline == piece.Underline && last.Size == piece.Size && last.Address == piece.Address)
                last.Text += text;
            else if (text != "")
                pieces.Add(piece);
        }

        internal string Text
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (TextPiece piece in pieces)
                    text.Append(piece.Text);
                return text.ToString();
            }
        }

        /// <summary>Replaces the text by plain text; "\r" (or a line end) separates paragraphs.</summary>
        internal void SetText(string text)
        {
            pieces.Clear();
            string[] paragraphs = text.Replace("\r\n", "\r").Replace('\n', '\r').Split('\r');
            for (int i = 0; i < paragraphs.Length; i++)
            {
                if (i > 0)
                    pieces.Add(new TextPiece() { Text = "\r", Size = defaultSize });
                if (paragraphs[i] != "")
                    pieces.Add(new TextPiece() { Text = paragraphs[i], Size = defaultSize });
            }
        }

        /// <summary>Start and length of each run.</summary>
        internal List<int[]> Spans()
        {
            List<int[]> spans = new List<int[]>();
            int position = 0;
            foreach (TextPiece piece in pieces)
            {
                if (piece.Text != "\r")
                    spans.Add(new int[] { position, piece.Text.Length });
                position += piece.Text.Length;
            }
            return spans;
        }

        /// <summary>The runs that have text in [start, start + length).</summary>
        internal List<TextPiece> PiecesIn(int start, int length)
        {
            List<TextPiece> result = new List<TextPiece>();
            int position = 0;
            foreach (TextPiece piece in pieces)
            {
                if (piece.Text != "\r" && position < start + length && position + piece.Text.Length > start)
                    result.Add(piece);
                position += piece.Text.Length;
            }
            return result;
        }
    }

    public class TextFrame
    {
        private readonly TextBody body;

        internal TextFrame(TextBody body)
        {
            this.body = body;
        }

        public TextRange TextRange
        {
            get { return new TextRange(body, 0, body.Text.Length, 1); }
        }
    }

    /// <summary>
    /// A part of a shape's text. Paragraphs are separated by "\r", line breaks are "\v". Setting
    /// Text makes the whole text plain (its formatting is not kept).
    /// </summary>
    public class TextRange
    {
        private readonly TextBody body;
        private readonly int start;
        private readonly int length;
        private readonly int count;

        internal TextRange(TextBody body, int start, int length, int count)
        {
            this.body = body;
            this.start = start;
            this.length = length;
            this.count = count;
        }

        public string Text
        {
            get { return body.Text.Substring(start, length); }
            set
            {
                string text = body.Text;
                body.SetText(text.Substring(0, start) + value + text.Substring(start + length));
            }
        }

        public int Length
        {
            get { return length; }
        }

        /// <summary>The number of runs this range was made of.</summary>
        public int Count
        {
            get { return count; }
        }

        public Font Font
        {
            get { return new Font(body.PiecesIn(start, length)); }
        }

        public ActionSettings ActionSettings
        {
            get
            {
                List<TextPiece> pieces = body.PiecesIn(start, length);
                return new ActionSettings(pieces.Count == 0 ? null : pieces[0].Address);
            }
        }

        /// <summary>Runs Start to Start + Length - 1 (1-based) of this range; all of them without Start.</summary>
        public TextRange Runs(int Start = -1, int Length = -1)
        {
            return Items(body.Spans(), Start, Length);
        }

        private TextRange Items(List<int[]> spans, int first, int number)
        {
            List<int[]> items = spans.FindAll(s => s[1] == 0 || length == 0
                ? s[0] >= start && s[0] <= start + length
                : s[0] < start + length && s[0] + s[1] > start);
            if (first != -1)
            {
                first = Math.Min(first - 1, items.Count);
                items = items.GetRange(first, Math.Min(number == -1 ? 1 : number, items.Count - first));
            }
            if (items.Count == 0)
                return new TextRange(body, start + length, 0, 0);
            int end = items[items.Count - 1][0] + items[items.Count - 1][1];
            return new TextRange(body, items[0][0], end - items[0][0], items.Count);
        }
    }

    public class Font
    {
        private readonly List<TextPiece> pieces;

        internal Font(List<TextPiece> pieces)
        {
            this.pieces = pieces;
        }

        public MsoTriState Bold
        {
            get { return Of(p => p.Bold); }
        }

        public MsoTriState Italic
        {
            get { return Of(p => p.Italic); }
        }

        public MsoTriState Underline
        {
            get { return Of(p => p.Underline); }
        }

        private MsoTriState Of(Predicate<TextPiece> set)
        {
            if (pieces.Count > 0 && pieces.TrueForAll(set))
                return MsoTriState.msoTrue;
            return pieces.Exists(set) ? MsoTriState.msoTriStateMixed : MsoTriState.msoFalse;
        }
    }

    /// <summary>What a click (or the mouse over) on the text does: here its hyperlink.</summary>
    public class ActionSettings
    {
        private readonly string address;

        internal ActionSettings(string address)
        {
            this.address = address;
        }

        public ActionSetting this[PpMouseActivation Index]
        {
            // Mouse-over links are not read in this stub, so ppMouseOver always gives an empty
            // Address, whereas PowerPoint gives the text's hover hyperlink there.
            get { return new ActionSetting(Index == PpMouseActivation.ppMouseClick ? address : null); }
        }
    }

    public class ActionSetting
    {
        internal ActionSetting(string address)
        {
            Hyperlink = new Hyperlink(address);
        }

        public Hyperlink Hyperlink { get; private set; }
    }

    public class Hyperlink
    {
        internal Hyperlink(string address)
        {
            Address = address ?? "";
        }

        public string Address { get; private set; }
    }
}
