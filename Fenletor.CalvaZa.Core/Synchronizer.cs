using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Fenletor.CalvaZa.Core.Business;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.VideoEditing;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Synchronizes the slide show events of a recording with the time of its media. Events and
    /// actions keep the time of day they happened; the parts of the recording that are kept
    /// (Intervals: paused and rolled-back parts are left out) turn them into timecodes of the
    /// kept media, in milliseconds, when the recording is saved.
    /// </summary>
    public class Synchronizer
    {
        private readonly DirectoryInfo temporaryDirectory;
        private readonly DirectoryInfo imagesDirectory;

        /// <summary>
        /// In seconds: a slide shown for less time than this is not kept.
        /// </summary>
        private readonly int captureInterval;

        private readonly List<Event> events = new List<Event>();

        /// <summary>
        /// The captured images by identifier, saved in the images folder.
        /// </summary>
        private readonly Dictionary<int, SlideImage> images = new Dictionary<int, SlideImage>();

        public Synchronizer(DirectoryInfo temporaryDirectory, DirectoryInfo imagesDirectory, int captureInterval)
        {
            this.temporaryDirectory = temporaryDirectory;
            this.imagesDirectory = imagesDirectory;
            this.captureInterval = captureInterval;
            Intervals = new IntervalManager();
        }

        public IntervalManager Intervals { get; private set; }

        /// <summary>
        /// When the imported media ended (time of day), zero while it plays.
        /// </summary>
        public TimeSpan TimeMediaEnded { get; set; }

        /// <summary>
        /// The length of the kept media, in milliseconds.
        /// </summary>
        public double Duration
        {
            get { return Intervals.Intervals.Sum(i => i.Length); }
        }

        #region Recording

        public void Start(TimeSpan time)
        {
            Intervals.SetFirstInterval(time);
        }

        /// <summary>
        /// A pause closes the recorded part; a resume opens a new one; a rollback drops what was
        /// recorded from its RollbackTo time, then resumes.
        /// </summary>
        public void Synchronize(Action action)
        {
            Trace.WriteLine(action.ToString(), "INFO");
            lock (events)
            {
                if (action is PauseAction)
                {
                    Intervals.SetLastInterval(action.AbsoluteTime);
                    return;
                }
                if (action is RollbackAction)
                    Intervals.UpdateIntervals(((RollbackAction)action).RollbackTo);
                Intervals.AddInterval(new Interval(action.AbsoluteTime));
            }
        }

        /// <summary>
        /// Ends the recorded part at the given time, or where the imported media ended.
        /// </summary>
        public void Stop(TimeSpan time)
        {
            List<Interval> intervals = Intervals.Intervals;
            if (intervals.Count > 0 && intervals[intervals.Count - 1].TimecodeOut == TimeSpan.Zero)
                Intervals.SetLastInterval(time);
            if (TimeMediaEnded != TimeSpan.Zero && TimeMediaEnded < time)
                Intervals.UpdateIntervals(TimeMediaEnded);
        }

        /// <summary>
        /// The largest size at the ratio widthOverHeight within the images' size of the settings.
        /// </summary>
        public static Size GetImageSize(double widthOverHeight)
        {
            InternalSettings settings = TimecoderAddIn.GetInstance().settings.internalSettings;
            return Fit(settings.ImageWidth, settings.ImageHeight, widthOverHeight);
        }

        /// <summary>
        /// The largest size at the ratio widthOverHeight within width x height.
        /// </summary>
        private static Size Fit(int width, int height, double widthOverHeight)
        {
            return new Size(Math.Min(width, (int)Math.Round(height * widthOverHeight)),
                            Math.Min(height, (int)Math.Round(width / widthOverHeight)));
        }

        /// <summary>
        /// The slide, cut out of the captured window (the slide fills it at its ratio, centred),
        /// at the images' size of the settings, in a file of the temporary folder.
        /// </summary>
        public string SaveCapture(ref Image image, double widthOverHeight)
        {
            Size cut = Fit(image.Width, image.Height, widthOverHeight);
            Rectangle slide = new Rectangle(new Point((image.Width - cut.Width) / 2, (image.Height - cut.Height) / 2), cut);

            Size size = GetImageSize(widthOverHeight);

            string file = Path.Combine(temporaryDirectory.FullName, Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap capture = new Bitmap(size.Width, size.Height))
            {
                using (Graphics graphics = Graphics.FromImage(capture))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(image, new Rectangle(Point.Empty, size), slide, GraphicsUnit.Pixel);
                }
                capture.Save(file, ImageFormat.Png);
            }
            return file;
        }

        /// <summary>
        /// A slide shown; a slide whose capture failed (no image) is left out.
        /// </summary>
        public void SynchronizePowerPointSlide(Microsoft.Office.Interop.PowerPoint.Slide slide, string imagePath, TimeSpan time)
        {
            if (imagePath == null)
                return;
            int imageId = AddImage(imagePath);
            lock (events)
                events.Add(new SlideShowEvent(time, slide.SlideIndex, imageId));
        }

        /// <summary>
        /// An animation step of a slide; one whose capture failed (no image) is left out.
        /// </summary>
        public void SynchronizePowerPointAnimation(Microsoft.Office.Interop.PowerPoint.Slide slide, string imagePath, TimeSpan time)
        {
            if (imagePath == null)
                return;
            int imageId = AddImage(imagePath);
            lock (events)
                events.Add(new AnimationShowEvent(time, slide.SlideIndex, imageId));
        }

        public void SynchronizePrompterTranscription(int slideId, int transcriptId, TimeSpan time)
        {
            lock (events)
                events.Add(new TranscriptEvent(time, slideId, transcriptId));
        }

        /// <summary>
        /// When the slide was last shown in the kept recording, zero if it was not.
        /// </summary>
        public TimeSpan GetLastSlideTime(int slideId)
        {
            lock (events)
                return events.OfType<SlideShowEvent>()
                             .Where(e => e.SlideId == slideId && GetTimecode(e.AbsoluteTime) >= 0)
                             .Select(e => e.AbsoluteTime).DefaultIfEmpty(TimeSpan.Zero).Max();
        }

        /// <summary>
        /// Copies a capture into the images folder, with its checksum.
        /// </summary>
        private int AddImage(string capture)
        {
            int identifier;
            lock (images)
            {
                identifier = images.Count + 1;
                images.Add(identifier, null);
            }
            string file = Path.Combine(imagesDirectory.FullName, identifier + ".png");
            File.Copy(capture, file);
            using (Image saved = Image.FromFile(file))
                images[identifier] = PresentationExporter.CreateSlideImage(identifier, file, imagesDirectory.Name + "\\" + identifier + ".png",
                                                                           saved.Width, saved.Height);
            return identifier;
        }

        #endregion

        #region Save

        /// <summary>
        /// Where the time of day falls in the kept media, in milliseconds; -1 when it falls in a
        /// part that is left out.
        /// </summary>
        public int GetTimecode(TimeSpan time)
        {
            double kept = 0;
            foreach (Interval interval in Intervals.Intervals)
            {
                if (time >= interval.TimecodeIn && (time < interval.TimecodeOut || interval.TimecodeOut == TimeSpan.Zero))
                    return (int)(kept + (time - interval.TimecodeIn).TotalMilliseconds);
                kept += interval.Length;
            }
            return -1;
        }

        /// <summary>
        /// The events of the kept media with their timecodes, in time order. A slide left before
        /// the capture interval goes out with its animations and transcripts.
        /// </summary>
        public IDictionary<Event, int> GetTimecodes()
        {
            List<KeyValuePair<Event, int>> kept;
            lock (events)
                kept = events.OrderBy(e => e.AbsoluteTime)
                             .Select(e => new KeyValuePair<Event, int>(e, GetTimecode(e.AbsoluteTime)))
                             .Where(e => e.Value >= 0).ToList();

            List<int> slides = Enumerable.Range(0, kept.Count).Where(i => kept[i].Key.Type == EventType.SlideShow).ToList();
            bool[] tooShort = Enumerable.Range(0, Math.Max(slides.Count - 1, 0))
                                        .Select(i => kept[slides[i + 1]].Value - kept[slides[i]].Value < captureInterval * 1000).ToArray();
            for (int i = tooShort.Length - 1; i >= 0; i--)
                if (tooShort[i])
                    kept.RemoveRange(slides[i], slides[i + 1] - slides[i]);

            Dictionary<Event, int> timecodes = new Dictionary<Event, int>();
            kept.ForEach(e => timecodes.Add(e.Key, e.Value));
            return timecodes;
        }

        /// <summary>
        /// Saves the slides with the images of the kept events (the others are deleted), the
        /// timecodes, the medias and the metadata through the saver.
        /// </summary>
        public void Save(IPresentationSaver saver, List<Slide> slides, List<Model.Media> medias, IDictionary<string, List<Model.Metadata>> metadata)
        {
            IDictionary<Event, int> timecodes = GetTimecodes();
            HashSet<int> keptImages = new HashSet<int>();
            foreach (Event e in timecodes.Keys)
            {
                SlideShowEvent slideShow = e as SlideShowEvent;
                AnimationShowEvent animation = e as AnimationShowEvent;
                if (slideShow == null && animation == null)
                    continue;
                int imageId = slideShow != null ? slideShow.ImageId : animation.ImageId;
                int slideId = slideShow != null ? slideShow.SlideId : animation.SlideId;
                keptImages.Add(imageId);
                slides.Find(s => s.Identifier == slideId).Images.Add(images[imageId]);
            }
            foreach (int imageId in images.Keys.Where(id => !keptImages.Contains(id)))
                File.Delete(Path.Combine(imagesDirectory.FullName, imageId + ".png"));

            saver.Save(slides, timecodes, medias, metadata);
        }

        #endregion
    }
}
