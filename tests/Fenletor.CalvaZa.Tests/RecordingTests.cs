/*
 * Tests what a recording rests on when there is no capture device. The add-in's automation drives
 * a slide show with two pauses and a rollback, and the saved archive is checked. FFmpeg cuts and
 * joins the kept parts under a culture whose decimal separator is a comma. The MP4 joiner fails
 * when its tool cannot be started, and the synchronizer drops slides shown for less than its
 * interval. Further tests cover the pool of synchronizer steps, the player window's moves and the
 * post-record actions. Slide shows go through the fixture's PowerPoint application and pump
 * messages, so the add-in's handlers run on the test thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Fenletor.Media.Edition;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.Interop;
using Fenletor.CalvaZa.Core.Object;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.VideoEditing;
using PowerPointModel = Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// Jobs 3, 4, 5 and 12: what a recording rests on here (no capture device): the automation's
    /// recording of the slide show with a pause, a resume and a rollback, saved; the cut and join
    /// of a media by MediaManager's FFmpeg calls, and by MP4Box (not here); the capture interval;
    /// the post-record actions.
    /// </summary>
    [Collection("PowerPoint")]
    public class RecordingTests
    {
        /// <summary>
        /// The fixture is shared with ExportTests through the collection, so both classes use the
        /// one add-in.
        /// </summary>
        private readonly PowerPointFixture powerPoint;

        public RecordingTests(PowerPointFixture powerPoint)
        {
            this.powerPoint = powerPoint;
        }

        private static string NewFolder()
        {
            // A fresh folder on each call, so recordings and media files from different tests
            // never meet.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "recording-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// Answers the end-of-presentation question when it shows (Yes: Save, No: Pause), then ends
        /// the slide show, which asks it.
        /// </summary>
        private void EndSlideShow(DialogResult answer)
        {
            // Exit does not return while the modal question is open. The answer must therefore
            // come from a WinForms timer, which also ticks inside the modal loop; it is started
            // before Exit.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The question is found as the first open modal form, checked every 100 ms.
                Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (question == null)
                    return;
                // The timer is disposed first, so the question is answered once.
                timer.Dispose();
                // Setting DialogResult closes the modal form and returns the result to the code
                // that asked.
                question.DialogResult = answer;
            };
            timer.Start();
            powerPoint.PowerPoint.ActivePresentation.SlideShowWindow.View.Exit();
        }

        private void Next(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // 150 ms between steps keeps the events apart in time, and DoEvents lets the
                // add-in's slide show handlers run before the next step.
                Thread.Sleep(150);
                powerPoint.PowerPoint.ActivePresentation.SlideShowWindow.View.Next();
                Application.DoEvents();
            }
        }

        [Fact]
        public void AutomationRecordingIsSavedWithoutItsPausedAndRolledBackParts()
        {
            RecordSettings record = powerPoint.AddIn.settings.recordSettings;
            int folderOption = record.RecordFolderOption;
            string folder = record.RecordFolderPath;
            string output = NewFolder();
            record.RecordFolderOption = (int)Enums.RecordFolderOptions.OtherFolder;
            record.RecordFolderPath = output;
            try
            {
                // COMAddIns.Item takes its index by reference as an object, so the ProgId is boxed
                // first.
                object progId = "Fenletor.CalvaZa.Office2007";
                ((TimecoderAutomation)powerPoint.PowerPoint.COMAddIns.Item(ref progId).Object).StartRecording();
                Next(1);                                 // slide 1, its animation
                EndSlideShow(DialogResult.No);           // pause on slide 1
                Thread.Sleep(1000);
                powerPoint.PowerPoint.ActivePresentation.SlideShowSettings.Run();    // resumes on slide 1
                Next(3);                                 // its animation, slides 2 and 3
                EndSlideShow(DialogResult.No);           // pause on slide 3
                Thread.Sleep(1000);
                powerPoint.PowerPoint.ActivePresentation.SlideShowSettings.Run();    // back to slide 1
                Next(2);                                 // its animation, slide 2
                EndSlideShow(DialogResult.Yes);
                // No synchronization is left once Yes has saved the recording.
                Assert.Null(powerPoint.AddIn.synchronization);
            }
            finally
            {
                record.RecordFolderOption = folderOption;
                record.RecordFolderPath = folder;
            }

            string saved = Path.Combine(NewFolder(), "saved");
            // Single throws unless the output folder holds exactly one recording folder with
            // exactly one deck.mk.
            ZipFile.ExtractToDirectory(Directory.GetFiles(Directory.GetDirectories(output).Single(), "deck.mk").Single(), saved);
            // Only the XML names are compared, sorted, so the images and other files do not affect
            // this check.
            Assert.Equal(new[] { "medias.xml", "metadata.xml", "slides.xml", "timecodes.xml", "version.xml" },
                         Directory.GetFiles(saved).Select(Path.GetFileName).Where(f => f.EndsWith(".xml")).OrderBy(f => f));
            XmlDocument timecodes = new XmlDocument();
            timecodes.Load(Path.Combine(saved, "timecodes.xml"));
            List<XmlElement> events = timecodes.SelectNodes("/events/event").Cast<XmlElement>().ToList();
            // Slide 1 and its animation before the first pause; after the rollback, again from
            // slide 1: what was recorded from its second showing (slides 2 and 3) is gone.
            Assert.Equal("SlideShow AnimationShow SlideShow AnimationShow SlideShow", string.Join(" ", events.Select(e => e.GetAttribute("type"))));
            Assert.Equal("1 1 1 1 2", string.Join(" ", events.Select(e => e["slideId"].InnerText)));
            // The timecodes must rise, and the first event must fall within 100 ms of the start.
            List<int> times = events.Select(e => int.Parse(e.GetAttribute("timecode"))).ToList();
            Assert.True(times[0] < 100 && times.SequenceEqual(times.OrderBy(t => t)), string.Join(" ", times));
            // The kept media holds about 150 ms before the first pause and about 300 ms after the
            // rollback. The two pauses of 1 s would alone take the fifth event past 1500 ms if
            // they were counted.
            Assert.True(times[4] < 1500, "the pauses are not in the media: " + string.Join(" ", times));

            XmlDocument slides = new XmlDocument();
            slides.Load(Path.Combine(saved, "slides.xml"));
            // Slide 1 has 4 images for its four events, slide 2 has 1, and slide 3, never reached
            // in the kept parts, has 0.
            Assert.Equal("4 1 0", string.Join(" ", slides.SelectNodes("/slides/slide/images/@count").Cast<XmlNode>().Select(n => n.Value)));
            Assert.Equal("Recording a talk", slides.SelectSingleNode("/slides/slide[@id=1]/@title").Value);
            // Each event's image is listed exactly once in slides.xml, and the five files on disk
            // match the five events.
            Assert.Equal(events.Select(e => "images/" + e["imageId"].InnerText + ".png").OrderBy(f => f),
                         slides.SelectNodes("//image/file").Cast<XmlNode>().Select(n => n.InnerText).OrderBy(f => f));
            Assert.Equal(5, Directory.GetFiles(Path.Combine(saved, "images")).Length);
        }

        private class Progress : IObserver
        {
            /// <summary>
            /// Locked on add and on read, so a report arriving from another thread cannot overlap
            /// the test's Max.
            /// </summary>
            public readonly List<int> Percents = new List<int>();

            public void Update(ProgressEvent progressEvent)
            {
                lock (Percents)
                    Percents.Add(progressEvent.Progression);
            }
        }

        [Fact]
        public void MediaManagersFFmpegCallsCutAndJoinTheKeptParts()
        {
            string folder = NewFolder();
            string clip = Path.Combine(folder, "clip.mp4");
            // 5 seconds of a 320×240 test pattern at 25 fps, with a sine tone for audio.
            using (Process encoder = Process.Start(new ProcessStartInfo("ffmpeg",
                "-v error -f lavfi -i testsrc=size=320x240:rate=25 -f lavfi -i sine -t 5 \"" + clip + "\"") { UseShellExecute = false }))
                encoder.WaitForExit();

            // Kept: 0-1 s and 2-3.5 s of the clip, as a recording paused for a second keeps them.
            TimeSpan start = TimeSpan.FromHours(10);
            IntervalManager intervals = new IntervalManager();
            // Relative to the start at 10 h, the kept parts are 0 to 1 s and 2 to 3.5 s, so 1 +
            // 1.5 = 2.5 s is expected after the join.
            intervals.SetFirstInterval(start);
            intervals.SetLastInterval(start + TimeSpan.FromSeconds(1));
            intervals.AddInterval(new Interval(start + TimeSpan.FromSeconds(2), start + TimeSpan.FromSeconds(3.5)));

            // GetInstance returns the shared instance, so the observer must be detached even if
            // the calls fail.
            FFmpeg ffmpeg = FFmpeg.GetInstance();
            string parts = Path.Combine(folder, "parts");
            Directory.CreateDirectory(parts);
            Progress progress = new Progress();
            ffmpeg.Attach(progress);
            // As on a French Windows, whose decimal separator is a comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            List<string> cut;
            try
            {
                // The intervals are cut relative to intervals.Start, which makes 10:00:02 mean 2 s
                // into the clip.
                cut = ffmpeg.SplitMedias(clip, parts, intervals.Intervals, intervals.Start);
                ffmpeg.MergeMedias(cut.ToArray(), folder + "\\clip-final.mp4");
            }
            finally
            {
                // The culture and the observer are restored in finally, so other tests on this
                // thread and the shared instance are not affected.
                Thread.CurrentThread.CurrentCulture = culture;
                ffmpeg.Detach(progress);
            }

            Assert.Equal(2, cut.Count(File.Exists));
            // The encoder's progress is followed up to the end of a part.
            lock (progress.Percents)
                Assert.InRange(progress.Percents.Max(), 90, 100);
            using (Process ffprobe = Process.Start(new ProcessStartInfo("ffprobe",
                "-v error -show_entries format=duration -of csv=p=0 \"" + Path.Combine(folder, "clip-final.mp4") + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // ffprobe prints a '.' as its decimal separator, so the duration is parsed with
                // the invariant culture.
                double duration = double.Parse(ffprobe.StandardOutput.ReadToEnd(), System.Globalization.CultureInfo.InvariantCulture);
                // 2.5 s of kept media, with 0.2 s of margin either way for cuts that fall on
                // keyframes.
                Assert.InRange(duration, 2.3, 2.7);
            }
        }

        [Fact]
        public void MP4JoinWithoutMP4BoxFails()
        {
            string clip = NewFolder() + "\\clip.mp4";
            // An empty file is enough, since the join fails when its tool is started and before
            // the media is read.
            File.WriteAllBytes(clip, new byte[0]);
            // Win32Exception is what Process.Start throws when the executable cannot be found.
            Assert.Throws<Win32Exception>(() => new MP4Joiner().Join(new List<JoinItem> { new JoinItem(clip, 0, 1000) }, clip + ".joined.mp4"));
        }

        [Fact]
        public void SlideLeftBeforeTheCaptureIntervalIsNotKept()
        {
            DirectoryInfo temporary = new DirectoryInfo(NewFolder());
            // The last argument is the capture interval of 1 s.
            Synchronizer synchronizer = new Synchronizer(temporary, temporary.CreateSubdirectory("images"), 1);
            string capture = Path.Combine(temporary.FullName, "capture.png");
            using (Bitmap image = new Bitmap(4, 3))
                image.Save(capture, ImageFormat.Png);
            PowerPointModel.Slides slides = powerPoint.PowerPoint.ActivePresentation.Slides;
            TimeSpan start = TimeSpan.FromHours(10);

            synchronizer.Start(start);
            // Slide 1 is shown from 0.2 s to 2.0 s (1.8 s) and slide 3 from 2.9 s to 4.0 s (1.1
            // s); both are over 1 s, so both are kept.
            synchronizer.SynchronizePowerPointSlide(slides[1], capture, start + TimeSpan.FromSeconds(0.2));
            synchronizer.SynchronizePowerPointSlide(slides[2], capture, start + TimeSpan.FromSeconds(2));
            synchronizer.SynchronizePowerPointAnimation(slides[2], capture, start + TimeSpan.FromSeconds(2.5));
            synchronizer.SynchronizePowerPointSlide(slides[3], capture, start + TimeSpan.FromSeconds(2.9));
            synchronizer.Stop(start + TimeSpan.FromSeconds(4));

            // Slide 2 and its animation were shown 0.9 s, less than the capture interval of 1 s.
            IDictionary<Event, int> timecodes = synchronizer.GetTimecodes();
            // The cast to SlideShowEvent would fail if the animation event had been kept.
            Assert.Equal(new[] { 1, 3 }, timecodes.Keys.Cast<SlideShowEvent>().Select(e => e.SlideId));
            // The timecodes are milliseconds from the start: 0.2 s gives 200 and 2.9 s gives 2900.
            Assert.Equal(new[] { 200, 2900 }, timecodes.Values);
        }

        /// <summary>
        /// A step of the synchronizer pool that runs the given action.
        /// </summary>
        private class Step : EventSynchronizer
        {
            /// <summary>
            /// The base constructor takes a Synchronizer by reference, so a static field that stays
            /// null is passed.
            /// </summary>
            private static Synchronizer none;
            private readonly System.Action run;

            public Step(System.Action run)
                : base(ref none, null)
            {
                this.run = run;
            }

            /// <summary>
            /// Runs the test's action in place of a real synchronization, so the pool's timing and
            /// failures can be observed.
            /// </summary>
            public override void Synchronize(object param)
            {
                run();
            }

            /// <summary>
            /// Empty, since a step owns nothing to release.
            /// </summary>
            public override void Dispose()
            {
            }
        }

        [Fact]
        public void SynchronizerPoolRunsItsStepsOneAtATimeThroughFailuresAndStops()
        {
            List<string> ran = new List<string>();
            int running = 0;
            Func<string, int, Step> step = (name, wait) => new Step(() =>
            {
                // A count above one means two steps overlap. "together" then enters the list, and
                // the final Assert.Equal fails.
                if (Interlocked.Increment(ref running) > 1)
                    lock (ran) ran.Add("together");
                Thread.Sleep(wait);
                lock (ran) ran.Add(name);
                Interlocked.Decrement(ref running);
            });

            // Two events at once: one after the other, in order.
            EventSynchronizerPool.QueueSynchronizer(step("a", 300));
            EventSynchronizerPool.QueueSynchronizer(step("b", 0));
            EventSynchronizerPool.WaitForAllSynchronizers();
            // A failed step: the wait still lasts until the next one has run.
            EventSynchronizerPool.QueueSynchronizer(new Step(() => { throw new InvalidOperationException("failed step"); }));
            EventSynchronizerPool.QueueSynchronizer(step("c", 500));
            // By the wait, the failing step has already run, and "c" has begun or is queued.
            Thread.Sleep(200);
            EventSynchronizerPool.WaitForAllSynchronizers();
            Assert.Equal(new[] { "a", "b", "c" }, ran);
            // Stopped while a step runs: a later step still runs.
            Thread stopped = null;
            // The step records its thread and sleeps 5 s, long enough for StopAll to come while it
            // runs.
            EventSynchronizerPool.QueueSynchronizer(new Step(() => { stopped = Thread.CurrentThread; Thread.Sleep(5000); }));
            Thread.Sleep(200);
            EventSynchronizerPool.StopAll();
            // Join waits for the stopped step's thread to end before "d" is queued.
            stopped.Join();
            EventSynchronizerPool.QueueSynchronizer(step("d", 0));
            EventSynchronizerPool.WaitForAllSynchronizers();

            // "d" runs after StopAll, and nothing else has been added.
            Assert.Equal(new[] { "a", "b", "c", "d" }, ran);
        }

        private class Player : IPlayerWindow
        {
            public readonly List<string> Places = new List<string>();
            private double top;

            public double Left { get; set; }

            public double Top
            {
                get { return top; }
                // Each Top assignment records "Left,Top", so a move must set Left before Top for
                // the recorded pair to show both.
                set { top = value; Places.Add(Left + "," + value); }
            }

            public double Height { get; set; }

            public double Width { get; set; }

            public void Stop()
            {
            }
        }

        /// <summary>
        /// The player of an imported media leaves the slide's and the animation's captures by its
        /// own width and height, and comes back after each.
        /// </summary>
        [Fact]
        public void PlayerWindowLeavesTheCapturesAndComesBack()
        {
            DirectoryInfo temporary = new DirectoryInfo(NewFolder());
            Synchronizer synchronizer = new Synchronizer(temporary, temporary.CreateSubdirectory("images"), 1);
            Player player = new Player() { Left = 10, Width = 400, Height = 300 };
            player.Top = 20;
            // Clearing the list drops the setup's own assignment, leaving only the synchronizers'
            // moves.
            player.Places.Clear();
            // A slide show must be running so that its window can be passed to the synchronizers.
            powerPoint.PowerPoint.ActivePresentation.SlideShowSettings.Run();
            PowerPointModel.SlideShowWindow window = powerPoint.PowerPoint.ActivePresentation.SlideShowWindow;
            powerPoint.AddIn.PlayerWindow = player;
            try
            {
                // The moves are expected from construction and Dispose alone, without a call to
                // Synchronize.
                new SlideShowEventSynchronizer(ref synchronizer, ref window).Dispose();
                new AnimationShowEventSynchronizer(ref synchronizer, ref window).Dispose();
            }
            finally
            {
                // The player is removed and the show ended even on failure, so the shared add-in
                // does not keep a test player.
                powerPoint.AddIn.PlayerWindow = null;
                window.View.Exit();
            }
            // Each capture moves the player to minus its width and height (−400, −300), then back
            // to 10, 20.
            Assert.Equal(new[] { "-400,-300", "10,20", "-400,-300", "10,20" }, player.Places);
        }

        private class Host : PowerPointModel.IHostWindow
        {
            /// <summary>
            /// Set by Quit, so the AutoClose action can be observed without closing anything.
            /// </summary>
            public bool QuitCalled;

            public int HWND
            {
                get { return 0; }
            }

            public int OpenSlideShowWindow(PowerPointModel.SlideShowWindow Wn)
            {
                return 0;
            }

            public void RefreshSlideShowWindow(PowerPointModel.SlideShowWindow Wn)
            {
            }

            public void CloseSlideShowWindow(PowerPointModel.SlideShowWindow Wn)
            {
            }

            public void Quit()
            {
                QuitCalled = true;
            }
        }

        [Fact]
        public void PostRecordActionsCloseOrStartTheirPrograms()
        {
            TimecoderAddIn addIn = powerPoint.AddIn;
            RecordSettings record = addIn.settings.recordSettings;
            string log = Path.Combine(PowerPointFixture.Tools, "FenletorLauncher.log");
            // The log is deleted, so the line counts below start from zero.
            File.Delete(log);
            Func<int, string[]> launched = count =>
            {
                // Polls up to 100 times at 100 ms until the log holds at least count lines.
                for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++)
                    Thread.Sleep(100);
                return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            };

            // Nothing starts no program, so the next call's line is the only one.
            addIn.RunPostRecordAction(PostRecordAction.Nothing, FenletorSoftware.FenletorMaker, "/tmp/talk/talk.mk");
            addIn.RunPostRecordAction(PostRecordAction.StartFenletorSoftware, FenletorSoftware.FenletorMaker, "/tmp/talk/talk.mk");
            Assert.Equal(new[] { "FenletorMaker /tmp/talk/talk.mk" }, launched(1));

            string program = record.PostRecordProgram;
            string arguments = record.PostRecordArguments;
            record.PostRecordProgram = Path.Combine(PowerPointFixture.Tools, "FenletorLauncher.exe");
            // The quotes group "my talk" into one argument, and the launcher logs it without them.
            record.PostRecordArguments = "--edit \"my talk\"";
            addIn.RunPostRecordAction(PostRecordAction.CustomAction, FenletorSoftware.FenletorMaker, "/tmp/talk/talk.mk");
            // Restored right after the call, before the wait, so a failed wait does not leave the
            // custom program set.
            record.PostRecordProgram = program;
            record.PostRecordArguments = arguments;
            Assert.Equal("--edit my talk", launched(2).Last());

            Host host = new Host();
            PowerPointModel.Application application = addIn.currentPowerpointApplication;
            // An Application built on the host lets AutoClose's quit be seen as a call to Quit,
            // which the test then checks.
            addIn.currentPowerpointApplication = new PowerPointModel.Application(host);
            try
            {
                addIn.RunPostRecordAction(PostRecordAction.AutoClose, FenletorSoftware.FenletorMaker, "/tmp/talk/talk.mk");
            }
            finally
            {
                addIn.currentPowerpointApplication = application;
            }
            Assert.True(host.QuitCalled);
        }
    }
}
