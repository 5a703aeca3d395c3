// Stand-in for Microsoft.Office.Interop.PowerPoint.SlideShowWindow and SlideShowView: a running
// slide show, moved by the PowerPoint stand-in's keys or by the add-in, raising the application's
// slide show events.

namespace Microsoft.Office.Interop.PowerPoint
{
    public class SlideShowWindow
    {
        internal SlideShowWindow(Presentation presentation)
        {
            Presentation = presentation;
            View = new SlideShowView(this);
        }

        /// <summary>The handle of the slide show's window (0 without a PowerPoint window).</summary>
        public int HWND { get; internal set; }

        public SlideShowView View { get; private set; }

        public Presentation Presentation { get; private set; }
    }

    public class SlideShowView
    {
        private readonly SlideShowWindow window;
        private int position = 1;
        private int clickIndex;

        internal SlideShowView(SlideShowWindow window)
        {
            this.window = window;
            State = PpSlideShowState.ppSlideShowRunning;
        }

        public Slide Slide
        {
            get { return window.Presentation.Slides[position]; }
        }

        public PpSlideShowState State { get; set; }

        /// <summary>The number of click builds done on the current slide.</summary>
        public int GetClickIndex()
        {
            return clickIndex;
        }

        /// <summary>
        /// The next build of the slide, else the next slide; after the last, the end screen; from
        /// the end screen, the end of the show.
        /// </summary>
        public void Next()
        {
            Application application = window.Presentation.Application;
            if (State == PpSlideShowState.ppSlideShowDone)
            {
                Exit();
                return;
            }
            if (clickIndex < Slide.clickCount)
            {
                clickIndex++;
                application.OnSlideShowNextBuild(window);
            }
            else if (position < window.Presentation.Slides.Count)
            {
                position++;
                clickIndex = 0;
                application.OnSlideShowNextSlide(window);
            }
            else
                State = PpSlideShowState.ppSlideShowDone;
            Refresh();
        }

        /// <summary>Back one build, else to the previous slide with its builds done.</summary>
        public void Previous()
        {
            Application application = window.Presentation.Application;
            if (State == PpSlideShowState.ppSlideShowDone)
                State = PpSlideShowState.ppSlideShowRunning;
            else if (clickIndex > 0)
                clickIndex--;
            else if (position > 1)
            {
                position--;
                clickIndex = Slide.clickCount;
                application.OnSlideShowNextSlide(window);
            }
            Refresh();
        }

        /// <summary>Ends the show: its window closes, then SlideShowEnd is raised.</summary>
        public void Exit()
        {
            Presentation presentation = window.Presentation;
            Application application = presentation.Application;
            if (presentation.SlideShowWindow != window)
                return;
            State = PpSlideShowState.ppSlideShowDone;
            presentation.SlideShowWindow = null;
            application.SlideShowWindows.windows.Remove(window);
            if (application.host != null)
                application.host.CloseSlideShowWindow(window);
            application.OnSlideShowEnd(presentation);
        }

        private void Refresh()
        {
            if (window.Presentation.Application.host != null && window.Presentation.SlideShowWindow == window)
                window.Presentation.Application.host.RefreshSlideShowWindow(window);
        }
    }
}
