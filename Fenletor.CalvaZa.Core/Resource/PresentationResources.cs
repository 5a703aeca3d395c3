using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using Fenletor.CalvaZa.Core.Object;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Core.Resource
{
    /// <summary>
    /// Takes the slides of a presentation with the resources of their text, as the
    /// synchronization settings ask: the title, the keywords (bold, italic and underlined runs,
    /// text between quotation marks, the words of the comments), the URLs of the hyperlinks and
    /// the transcripts of the notes. The observers are told the progress after each slide.
    /// </summary>
    public class PresentationResources : Observable
    {
        internal const string NextMark = "<NEXT>";

        /// <summary>
        /// Text between straight, curly or French quotation marks.
        /// </summary>
        private static readonly Regex Quotation = new Regex("\"[^\"]+\"|“[^”]+”|«[^»]+»");

        private static readonly Regex Word = new Regex(@"[\p{L}\p{N}][\p{L}\p{N}'’-]*");

        /// <summary>
        /// Cut from both ends of a keyword.
        /// </summary>
        private static readonly char[] Separators = " \t\r\n\v.,;:!?()[]\"“”«»".ToCharArray();

        private readonly SynchronizationSettings settings;

        public PresentationResources(SynchronizationSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// The slides of the presentation, identified by their index, with no image.
        /// </summary>
        public List<Slide> GetSlides(PowerPoint.Presentation presentation)
        {
            ResourceManager manager = new ResourceManager();
            List<Slide> slides = new List<Slide>();
            int count = presentation.Slides.Count;

            foreach (PowerPoint.Slide pptSlide in presentation.Slides)
            {
                int id = pptSlide.SlideIndex;

                if (settings.ImportTitle && pptSlide.Shapes.HasTitle == MsoTriState.msoTrue)
                    manager.AddTitle(id, pptSlide.Shapes.Title.TextFrame.TextRange.Text.Replace('\r', ' ').Replace('\v', ' ').Trim(),
                                     false, false, false, false, true, ShapeType.SLIDE);

                SearchShapes(manager, id, pptSlide.Shapes, ShapeType.SLIDE);
                SearchShapes(manager, id, pptSlide.NotesPage.Shapes, ShapeType.NOTEPAGES);

                if (settings.ImportKeywords && settings.ImportComment)
                {
                    foreach (PowerPoint.Comment comment in pptSlide.Comments)
                        foreach (Match word in Word.Matches(comment.Text))
                            AddKeyword(manager, id, word.Value, false, false, false, false, ShapeType.SLIDE);
                }

                Slide slide = new Slide(id, manager.Titles.ContainsKey(id) ? manager.Titles[id].Text : string.Empty);
                if (manager.Keywords.ContainsKey(id))
                    slide.Keywords = manager.Keywords[id];
                if (manager.Urls.ContainsKey(id))
                    slide.Urls = manager.Urls[id];
                if (settings.ImportTranscripts)
                {
                    List<string> transcripts = SplitTranscripts(GetNotes(pptSlide));
                    for (int i = 0; i < transcripts.Count; i++)
                        slide.Transcripts.Add(new Transcript(i + 1, transcripts[i]));
                }
                slides.Add(slide);

                Notify(new ProgressEvent(count, slides.Count, slides.Count * 100 / count));
            }
            return slides;
        }

        /// <summary>
        /// Each run of the shapes' text gives a URL when it has a hyperlink and a keyword when it
        /// has a formatting the settings look for; the text between quotation marks gives a
        /// keyword too.
        /// </summary>
        private void SearchShapes(ResourceManager manager, int id, PowerPoint.Shapes shapes, ShapeType shapeType)
        {
            foreach (PowerPoint.Shape shape in shapes)
            {
                if (shape.HasTextFrame != MsoTriState.msoTrue)
                    continue;

                PowerPoint.TextRange text = shape.TextFrame.TextRange;
                int runs = text.Runs().Count;
                for (int i = 1; i <= runs; i++)
                {
                    PowerPoint.TextRange run = text.Runs(i);
                    bool bold = run.Font.Bold == MsoTriState.msoTrue;
                    bool italic = run.Font.Italic == MsoTriState.msoTrue;
                    bool underlined = run.Font.Underline == MsoTriState.msoTrue;

                    string link = run.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address;
                    if (settings.ImportUrls && !string.IsNullOrEmpty(link))
                        manager.AddUrl(id, link, run.Text.Trim(), bold, italic, underlined, false, true, shapeType);

                    if (settings.ImportKeywords && (bold && settings.ImportTextBold || italic && settings.ImportTextItalic
                                                    || underlined && settings.ImportTextUnderline))
                        AddKeyword(manager, id, run.Text, bold, italic, underlined, false, shapeType);
                }

                if (settings.ImportKeywords && settings.ImportQuotationMarks)
                {
                    foreach (Match quoted in Quotation.Matches(text.Text))
                        AddKeyword(manager, id, quoted.Value, false, false, false, true, shapeType);
                }
            }
        }

        /// <summary>
        /// Keeps the text, cut of its spaces and punctuation, when it is longer than two
        /// characters, has a letter or a digit and is no stop word.
        /// </summary>
        private static void AddKeyword(ResourceManager manager, int id, string text, bool bold, bool italic, bool underlined, bool quoted, ShapeType shapeType)
        {
            text = text.Replace('\v', ' ').Trim(Separators);
            if (StopWord.IsLengthValid(text) && StopWord.HasTextOrDigit(text) && !StopWord.IsStopWord(text))
                manager.AddKeyword(id, text, bold, italic, underlined, quoted, true, shapeType);
        }

        /// <summary>
        /// The text of the body placeholder of the slide's notes page.
        /// </summary>
        internal static string GetNotes(PowerPoint.Slide slide)
        {
            foreach (PowerPoint.Shape shape in slide.NotesPage.Shapes.Placeholders)
            {
                if (shape.PlaceholderFormat.Type == PowerPoint.PpPlaceholderType.ppPlaceholderBody && shape.HasTextFrame == MsoTriState.msoTrue)
                    return shape.TextFrame.TextRange.Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits the notes at each &lt;NEXT&gt; mark and after each checked splitter of the
        /// prompter settings (a run of splitters, e.g. "...", ends one transcript). Every line
        /// break counts as the line break splitter '\r'. Parts with no letter or digit are dropped.
        /// </summary>
        public static List<string> SplitTranscripts(string notes)
        {
            List<char> splitters = TimecoderAddIn.GetInstance().settings.transcriptSettings.TranscriptSpliters
                .Where(s => s.isChecked).Select(s => s.Char).ToList();
            List<string> transcripts = new List<string>();

            string lines = notes.Replace("\r\n", "\r").Replace('\n', '\r').Replace('\v', '\r');
            foreach (string part in lines.Split(new string[] { NextMark }, StringSplitOptions.None))
            {
                StringBuilder transcript = new StringBuilder();
                for (int i = 0; i < part.Length; i++)
                {
                    transcript.Append(part[i]);
                    if (splitters.Contains(part[i]) && (i + 1 == part.Length || !splitters.Contains(part[i + 1])))
                    {
                        AddTranscript(transcripts, transcript.ToString());
                        transcript.Clear();
                    }
                }
                AddTranscript(transcripts, transcript.ToString());
            }
            return transcripts;
        }

        private static void AddTranscript(List<string> transcripts, string text)
        {
            text = text.Trim();
            if (StopWord.HasTextOrDigit(text))
                transcripts.Add(text);
        }
    }
}
