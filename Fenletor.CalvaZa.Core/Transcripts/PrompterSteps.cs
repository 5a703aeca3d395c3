using System;
using System.Collections.Generic;
using Fenletor.CalvaZa.Core.Resource;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Core.Transcripts
{
    /// <summary>
    /// The steps of the prompter: the transcripts of the slide the slide show shows, and the one
    /// being read. A new slide starts at its first transcript, a click of the slide goes to the
    /// transcript after the matching &lt;NEXT&gt; mark of its notes. During a recording, each
    /// transcript reached is synchronized.
    /// </summary>
    public class PrompterSteps : IDisposable
    {
        private readonly PowerPoint.Application application;
        private PowerPoint.SlideShowWindow slideShowWindow;

        /// <summary>
        /// The index of the first transcript after each &lt;NEXT&gt; mark, 0 for the first part.
        /// </summary>
        private List<int> marks = new List<int>();

        public event EventHandler Changed;

        /// <summary>
        /// The identifier of the slide shown (its SlideIndex, as the saved slides have), 0 when none.
        /// </summary>
        public int SlideId { get; private set; }

        public List<string> Transcripts { get; private set; }

        /// <summary>
        /// The index of the transcript being read, -1 when there is none.
        /// </summary>
        public int Current { get; private set; }

        public PrompterSteps(PowerPoint.Application application)
        {
            this.application = application;
            Transcripts = new List<string>();
            Current = -1;
            application.SlideShowBegin += ShowSlide;
            application.SlideShowNextSlide += ShowSlide;
            application.SlideShowNextBuild += ShowBuild;
            application.SlideShowEnd += EndShow;
            if (application.SlideShowWindows.Count > 0)
                ShowSlide(application.SlideShowWindows[1]);
        }

        public void Next()
        {
            if (Current + 1 < Transcripts.Count)
                MoveTo(Current + 1);
        }

        public void Previous()
        {
            if (Current > 0)
                MoveTo(Current - 1);
        }

        /// <summary>
        /// Splitting each part between the marks gives the transcripts, and their identifiers,
        /// that splitting the whole notes gives.
        /// </summary>
        private void ShowSlide(PowerPoint.SlideShowWindow wn)
        {
            slideShowWindow = wn;
            SlideId = wn.View.Slide.SlideIndex;
            Transcripts = new List<string>();
            marks = new List<int>();
            foreach (string part in PresentationResources.GetNotes(wn.View.Slide).Split(new string[] { PresentationResources.NextMark }, StringSplitOptions.None))
            {
                marks.Add(Transcripts.Count);
                Transcripts.AddRange(PresentationResources.SplitTranscripts(part));
            }
            MoveTo(Transcripts.Count > 0 ? 0 : -1);
        }

        private void ShowBuild(PowerPoint.SlideShowWindow wn)
        {
            int click = wn.View.GetClickIndex();
            if (click < marks.Count && marks[click] < Transcripts.Count)
                MoveTo(marks[click]);
        }

        private void EndShow(PowerPoint.Presentation presentation)
        {
            slideShowWindow = null;
            SlideId = 0;
            Transcripts = new List<string>();
            marks = new List<int>();
            MoveTo(-1);
        }

        private void MoveTo(int step)
        {
            Current = step;
            Synchronizer synchronization = TimecoderAddIn.GetInstance().synchronization;
            if (step >= 0 && synchronization != null)
            {
                using (TranscriptEventSynchronizer synchronizer = new TranscriptEventSynchronizer(ref synchronization, ref slideShowWindow))
                {
                    synchronizer.Synchronize(SlideId, step + 1, DateTime.Now.TimeOfDay);
                }
            }
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            application.SlideShowBegin -= ShowSlide;
            application.SlideShowNextSlide -= ShowSlide;
            application.SlideShowNextBuild -= ShowBuild;
            application.SlideShowEnd -= EndShow;
        }
    }
}
