/*
 * Tests how resources are drawn from the deck's slides and notes under each
 * SynchronizationSettings flag, how notes split into transcripts, how equal links and titles hash,
 * and the two export paths, from the ribbon and from the command line. Each reading test opens its
 * own temporary copy of Data/deck.pptx through OpenDeck, so edits to titles or notes never reach
 * the deck the shared fixture has open. Describe flattens the slides into strings, so a whole
 * result is checked with one Assert.Equal. Settings of the shared add-in, such as the splitters
 * and the record folder, are changed only inside try blocks and put back in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using Xunit;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.Resource;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.Transcripts;
using PowerPointModel = Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// Jobs 6 and 11: the resources taken from the slides, the export from the ribbon and the
    /// export from the command line.
    /// </summary>
    [Collection("PowerPoint")]
    public class ExportTests
    {
        /// <summary>
        /// Injected by xUnit; the same fixture, and so the same add-in and its settings, serves
        /// every class of the "PowerPoint" collection.
        /// </summary>
        private readonly PowerPointFixture powerPoint;

        public ExportTests(PowerPointFixture powerPoint)
        {
            this.powerPoint = powerPoint;
        }

        /// <summary>
        /// All nine Import flags are on, so the baseline holds every kind of resource. The Theory
        /// below switches one flag off by its property name.
        /// </summary>
        private static SynchronizationSettings EveryImport()
        {
            return new SynchronizationSettings()
            {
                ImportKeywords = true, ImportTranscripts = true, ImportTextBold = true, ImportTextItalic = true, ImportTextUnderline = true,
                ImportQuotationMarks = true, ImportComment = true, ImportTitle = true, ImportUrls = true
            };
        }

        /// <summary>
        /// A deck of the test's own, so that its notes can change.
        /// </summary>
        private static PowerPointModel.Presentation OpenDeck()
        {
            // A fresh name on each call, so the Theory's two reads, or two tests, never share a
            // file.
            string copy = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N") + ".pptx");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "deck.pptx"), copy);
            return new PowerPointModel.Application().Presentations.Open(copy);
        }

        /// <summary>
        /// Each resource as "slide kind text|details".
        /// </summary>
        private static List<string> Describe(List<Slide> slides)
        {
            // Items come per slide in a fixed order: title, keywords, links, then transcripts. The
            // expected arrays below rely on that order.
            List<string> items = new List<string>();
            foreach (Slide s in slides)
            {
                // A slide with an empty title adds no title item. The "|" is still appended, so
                // splitting at '|' works the same for every kind.
                if (s.Title != "")
                    items.Add(s.Identifier + " title " + s.Title + "|");
                // Example: a bold, synchronized keyword of weight 1 on slide 1 gives "1 keyword
                // camera|w1 checked b". The style letters always come in the order b, i, u, q.
                items.AddRange(s.Keywords.Select(k => s.Identifier + " keyword " + k.Text + "|w" + k.Weight + (k.Synchronized ? " checked" : "")
                                                      + (k.IsBold ? " b" : "") + (k.IsItalic ? " i" : "") + (k.IsUnderlined ? " u" : "") + (k.IsQuoted ? " q" : "")));
                items.AddRange(s.Urls.Select(u => s.Identifier + " url " + u.Link + "|" + u.Text));
                items.AddRange(s.Transcripts.Select(t => s.Identifier + " transcript " + t.Identifier + "|" + t.Text));
            }
            return items;
        }

        /// <summary>
        /// Runs the test with the default splitters in the prompter settings.
        /// </summary>
        private void WithDefaultSplitters(System.Action test)
        {
            // The list in effect before the test is kept so that it can be put back even if the
            // test fails. Otherwise other tests on the shared add-in would run with the defaults.
            TranscriptSettings transcripts = powerPoint.AddIn.settings.transcriptSettings;
            List<TranscriptChar> splitters = transcripts.TranscriptSpliters;
            transcripts.configDefaultValues();
            try
            {
                test();
            }
            finally
            {
                transcripts.TranscriptSpliters = splitters;
            }
        }

        [Fact]
        public void ResourcesOfTheDeckWithEveryImport()
        {
            // Slide 1's transcripts show the default splitters: a break after '.', ';', '!', ':'
            // and '?', with each splitter kept at the end of its piece. Slide 3 has only a title.
            WithDefaultSplitters(() => Assert.Equal(new[]
            {
                "1 title Recording a talk|",
                "1 keyword camera|w1 checked b", "1 keyword microphone|w1 checked i", "1 keyword presenter|w1 checked u", "1 keyword user guide|w1 checked u",
                "1 url https://example.com/guide|user guide",
                "1 transcript 1|Welcome everyone.", "1 transcript 2|Today we record a talk;", "1 transcript 3|it is easy!",
                "1 transcript 4|Look at the camera:", "1 transcript 5|smile?",
                "2 title Keywords in quotes|",
                // The words of the comment, less the stop words "the" and "with", are not checked.
                "2 keyword synchronisation archive|w1 checked q", "2 keyword timecodes|w1 checked q",
                "2 keyword Check|w1", "2 keyword archive|w1", "2 keyword format|w1", "2 keyword team|w1",
                "2 transcript 1|Second slide notes.", "2 transcript 2|A new line here.",
                "3 title Last slide|"
            }, Describe(new PresentationResources(EveryImport()).GetSlides(OpenDeck()))));
        }

        /// <summary>
        /// Each Import flag off takes away its resources ("kind" or "kind text"), and only them.
        /// </summary>
        [Theory]
        [InlineData("ImportTitle", "title")]
        [InlineData("ImportKeywords", "keyword")]
        [InlineData("ImportTextBold", "keyword camera")]
        [InlineData("ImportTextItalic", "keyword microphone")]
        [InlineData("ImportTextUnderline", "keyword presenter", "keyword user guide")]
        [InlineData("ImportQuotationMarks", "keyword synchronisation archive", "keyword timecodes")]
        [InlineData("ImportComment", "keyword Check", "keyword archive", "keyword format", "keyword team")]
        [InlineData("ImportUrls", "url")]
        [InlineData("ImportTranscripts", "transcript")]
        public void EachImportFlagOffTakesAwayItsResources(string flag, params string[] taken)
        {
            // The baseline comes from one fresh copy, and the run with the flag off from another,
            // so neither run sees the other's changes.
            List<string> all = Describe(new PresentationResources(EveryImport()).GetSlides(OpenDeck()));
            SynchronizationSettings settings = EveryImport();
            // GetProperty returns null for a misspelled flag, and the SetValue call on it then
            // throws a NullReferenceException.
            typeof(SynchronizationSettings).GetProperty(flag).SetValue(settings, false);

            // An item is dropped when its kind (second word) or its "kind text" (before '|') is
            // among the taken values. For ImportTextBold, "1 keyword camera|w1 checked b" gives
            // "keyword camera" and is dropped, while microphone stays. Substring(2) requires slide
            // identifiers of a single digit.
            Assert.Equal(all.Where(item => !taken.Contains(item.Split(' ')[1]) && !taken.Contains(item.Substring(2).Split('|')[0])),
                         Describe(new PresentationResources(settings).GetSlides(OpenDeck())));
        }

        [Fact]
        public void KeywordsFoundTwiceWeighTwoAndStopWordsAreDropped()
        {
            PowerPointModel.Presentation deck = OpenDeck();
            // Only the body placeholder of slide 1's notes page is replaced, so its quoted words
            // become the keyword candidates.
            foreach (PowerPointModel.Shape shape in deck.Slides[1].NotesPage.Shapes.Placeholders)
                if (shape.PlaceholderFormat.Type == PowerPointModel.PpPlaceholderType.ppPlaceholderBody)
                    shape.TextFrame.TextRange.Text = "Say \"camera\", not \"the\" or \"ab\".";

            // FindAll keeps Describe's order, so the array below also checks that "camera" stays
            // in its place while its weight becomes 2.
            List<string> keywords = Describe(new PresentationResources(EveryImport()).GetSlides(deck)).FindAll(item => item.StartsWith("1 keyword "));
            // Bold on the slide and quoted in the notes: one keyword.
            Assert.Equal(new[] { "1 keyword camera|w2 checked b", "1 keyword microphone|w1 checked i",
                                 "1 keyword presenter|w1 checked u", "1 keyword user guide|w1 checked u" }, keywords);
        }

        [Fact]
        public void TranscriptsEndAfterTheCheckedSplittersAndAtNext()
        {
            // "..." stays in one piece, then "what?" and "Yes." split at their splitters, and
            // <NEXT> and the line break also end a transcript.
            const string notes = "Wait... what? Yes.<NEXT>Next\r\nline";
            WithDefaultSplitters(() =>
            {
                Assert.Equal(new[] { "Wait...", "what?", "Yes.", "Next", "line" }, PresentationResources.SplitTranscripts(notes));
                // Single throws unless the defaults hold exactly one '.'. With '.' unchecked,
                // "Wait... what?" joins into one piece, but "Yes." still ends at <NEXT>.
                // WithDefaultSplitters then restores the earlier list.
                powerPoint.AddIn.settings.transcriptSettings.TranscriptSpliters.Single(c => c.Char == '.').isChecked = false;
                Assert.Equal(new[] { "Wait... what?", "Yes.", "Next", "line" }, PresentationResources.SplitTranscripts(notes));
            });
        }

        [Fact]
        public void TitlesKeepTheirCharactersBeyondTheBasicPlaneInTheSlidesXml()
        {
            PowerPointModel.Presentation deck = OpenDeck();
            // U+1F3A4 lies beyond the basic plane and takes a surrogate pair in UTF-16. Both
            // halves must reach the attribute as one character.
            deck.Slides[1].Shapes.Title.TextFrame.TextRange.Text = "Recording a talk \U0001F3A4";
            XmlSlidesDocument slides = new XmlSlidesDocument();
            slides.AddSlide(new PresentationResources(EveryImport()).GetSlides(deck)[0]);
            Assert.Equal("Recording a talk \U0001F3A4", slides.SelectSingleNode("/slides/slide/@title").Value);
        }

        /// <summary>
        /// A link found twice weighs two, and a title may be weighed: each still hashes as what it
        /// equals.
        /// </summary>
        [Fact]
        public void EqualLinksAndTitlesHashAlike()
        {
            ResourceManager resources = new ResourceManager();
            // The same link is added twice, once from the slide and once from the notes page, with
            // different flags.
            resources.AddUrl(1, "https://example.com/guide", "user guide", false, false, true, false, true, ShapeType.SLIDE);
            resources.AddUrl(1, "https://example.com/guide", "user guide", true, false, false, false, false, ShapeType.NOTEPAGES);
            Url link = new Url(1, "https://example.com/guide", "user guide", false, false, true, false, ShapeType.SLIDE);
            // The probe is a new Url, so it is found only by Equals and GetHashCode, not by
            // reference.
            Assert.True(new HashSet<Url>(resources.Urls[1]).Contains(link));

            Title title = new Title(1, "Recording a talk", false, false, false, false, ShapeType.SLIDE);
            // The probe has Weight 2 and the stored title has the default weight, yet it is found.
            // Weight therefore takes no part in equality or hashing.
            Assert.True(new HashSet<Title> { title }.Contains(new Title(1, "Recording a talk", false, false, false, false, ShapeType.SLIDE) { Weight = 2 }));
        }

        private static string NewFolder()
        {
            // A unique folder per call, so the outputs of several runs do not mix.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        private static XmlDocument Read(string folder, string name)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(folder, name));
            return document;
        }

        /// <summary>
        /// The ribbon's Export: the synchronization file in the output folder holds the slides
        /// with their images, empty timecodes and medias, the metadata and the version; then the
        /// maker's program is asked to open it.
        /// </summary>
        [Fact]
        public void ExportButtonSavesTheSynchronizationFileAndOpensItInTheMaker()
        {
            RecordSettings record = powerPoint.AddIn.settings.recordSettings;
            int option = record.RecordFolderOption;
            string path = record.RecordFolderPath;
            string folder = NewFolder();
            // OtherFolder makes the export write under the fresh folder. Both values are restored
            // in finally, because the settings belong to the shared add-in.
            record.RecordFolderOption = (int)Enums.RecordFolderOptions.OtherFolder;
            record.RecordFolderPath = folder;
            try
            {
                // Click invokes the button's callback and then pumps pending messages.
                powerPoint.Click(powerPoint.Ribbon.btnExport);
            }
            finally
            {
                record.RecordFolderOption = option;
                record.RecordFolderPath = path;
            }

            // The export makes a subfolder named after the deck and writes the deck's name with
            // .mk inside it. ExtractToDirectory requires the file to be a zip archive.
            string file = Path.Combine(folder, "deck", "deck.mk");
            string saved = Path.Combine(folder, "saved");
            ZipFile.ExtractToDirectory(file, saved);
            // The expected set must be contained in the extracted files, so extra files do not
            // fail the test. Paths are made relative to the folder and use '/'.
            Assert.Superset(new HashSet<string> { "slides.xml", "images/1.png", "images/2.png", "images/3.png", "timecodes.xml", "medias.xml", "metadata.xml", "version.xml" },
                            new HashSet<string>(Directory.GetFiles(saved, "*", SearchOption.AllDirectories).Select(f => f.Substring(saved.Length + 1).Replace('\\', '/'))));
            XmlDocument slides = Read(saved, "slides.xml");
            Assert.Equal("3", slides.DocumentElement.GetAttribute("count"));
            XmlElement image = (XmlElement)slides.SelectSingleNode("/slides/slide[@id='2']/images/image");
            // The image must be 960 by 720, point to its file, and name SHA-1 as the checksum
            // engine.
            Assert.Equal(new[] { "960", "720", "images/2.png", "sha1" },
                         new[] { image.GetAttribute("width"), image.GetAttribute("height"), image["file"].InnerText, image["checksum"].GetAttribute("engine") });
            // BitConverter gives "AB-CD-…"; removing the dashes and lowering the case yields
            // "abcd…", which must match the stored checksum.
            using (SHA1 sha1 = SHA1.Create())
                Assert.Equal(BitConverter.ToString(sha1.ComputeHash(File.ReadAllBytes(Path.Combine(saved, "images", "2.png")))).Replace("-", "").ToLowerInvariant(),
                             image["checksum"].InnerText);
            // No recording was made, so the timecode and media lists are empty.
            Assert.Equal("0", Read(saved, "timecodes.xml").DocumentElement.GetAttribute("count"));
            Assert.Equal("0", Read(saved, "medias.xml").DocumentElement.GetAttribute("count"));
            Assert.Equal("3", Read(saved, "metadata.xml").SelectSingleNode("//metadata[@name='slides']/@value").Value);
            Assert.NotNull(Read(saved, "version.xml").SelectSingleNode("/version/@number"));

            string log = Path.Combine(PowerPointFixture.Tools, "FenletorLauncher.log");
            // The program is started without waiting, so the log is polled up to 100 times at 100
            // ms, about 10 seconds, until it names the file.
            for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains(file)); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Contains("FenletorMaker " + file, File.ReadAllText(log));
        }

        /// <summary>
        /// PowerPoint started with /mmc_export and a target ('#' first, '?' for a space) exports to
        /// it and ends with ExportSucceded; with a target it cannot write, with ErrorOccured. (An
        /// exit code is a byte here.) The deck is made 16:9: its images keep that shape within the
        /// 960 x 720 of the settings.
        /// </summary>
        [Theory]
        [InlineData("my?talk.mk", CalvaZaExitCodes.ExportSucceded)]
        [InlineData("file/my?talk.mk", CalvaZaExitCodes.ErrorOccured)]
        public void CommandLineExportEndsPowerPointWithItsExitCode(string target, int exitCode)
        {
            string folder = NewFolder();
            // A plain file named "file" makes the target "file/my?talk.mk" sit below a file and
            // not a folder, so the export cannot write it.
            File.WriteAllText(Path.Combine(folder, "file"), "");
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string deck = Path.Combine(folder, "deck.pptx");
            File.Copy(Path.Combine(bin, "Data", "deck.pptx"), deck);
            // presentation.xml is read, deleted and re-created with the new text, which is one
            // character longer.
            using (ZipArchive archive = ZipFile.Open(deck, ZipArchiveMode.Update))
            {
                ZipArchiveEntry entry = archive.GetEntry("ppt/presentation.xml");
                string xml;
                using (StreamReader reader = new StreamReader(entry.Open()))
                    xml = reader.ReadToEnd();
                entry.Delete();
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("ppt/presentation.xml").Open()))
                    writer.Write(xml.Replace("cx=\"9144000\"", "cx=\"12192000\""));
            }
            // The target is passed with '#' in front, and '?' stands for a space, so "my?talk.mk"
            // becomes "my talk.mk", the name read after a success.
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" /addin \"{1}\" \"{2}\" /mmc_export \"#{3}\"",
                Path.Combine(bin, "POWERPNT.exe"), Path.Combine(bin, "Fenletor.CalvaZa.Office2007.dll"), deck,
                Path.Combine(folder, target))) { UseShellExecute = false };
            // Setting XDG_CONFIG_HOME to the test's folder means the child's configuration lookups
            // under mono go there, not into the user's folder.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = folder;
            using (Process powerPnt = Process.Start(start))
            {
                // The limit of 60 s turns a hung PowerPoint into a failure instead of a stalled
                // run.
                Assert.True(powerPnt.WaitForExit(60000));
                // Only the low byte of an exit status survives, so both sides are masked before
                // they are compared.
                Assert.Equal(exitCode & 0xFF, powerPnt.ExitCode & 0xFF);
            }
            if (exitCode == CalvaZaExitCodes.ExportSucceded)
            {
                string saved = Path.Combine(folder, "saved");
                ZipFile.ExtractToDirectory(Path.Combine(folder, "my talk.mk"), saved);
                XmlElement image = (XmlElement)Read(saved, "slides.xml").SelectSingleNode("/slides/slide[@id='1']/images/image");
                Assert.Equal(new[] { "960", "540" }, new[] { image.GetAttribute("width"), image.GetAttribute("height") });
                using (Image png = Image.FromFile(Path.Combine(saved, "images", "1.png")))
                    Assert.Equal(new Size(960, 540), png.Size);
            }
        }
    }
}
