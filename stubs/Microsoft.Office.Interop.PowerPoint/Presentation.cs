// Stand-in for Microsoft.Office.Interop.PowerPoint.Presentation, Slides, PageSetup and
// SlideShowSettings, read from a .pptx file with DocumentFormat.OpenXml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml.Packaging;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Reads the slide list, slide size and first slide number once, when the presentation opens,
    /// from the .pptx through DocumentFormat.OpenXml, then closes the file. Every property has a
    /// private or internal setter, so nothing here can be edited or saved, unlike PowerPoint's
    /// Presentation.
    /// </summary>
    public class Presentation
    {
        internal Presentation(Application application, string fileName)
        {
            Application = application;
            FullName = System.IO.Path.GetFullPath(fileName);
            Name = System.IO.Path.GetFileName(FullName);
            Path = System.IO.Path.GetDirectoryName(FullName);
            SlideShowSettings = new SlideShowSettings(this);

            List<Slide> slides = new List<Slide>();
            using (PresentationDocument document = PresentationDocument.Open(FullName, false))
            {
                PresentationPart part = document.PresentationPart;
                P.SlideSize size = part.Presentation.SlideSize;
                PageSetup = new PageSetup(size == null ? 720f : size.Cx.Value / 12700f, size == null ? 540f : size.Cy.Value / 12700f);
                int firstSlideNumber = part.Presentation.FirstSlideNum != null ? part.Presentation.FirstSlideNum.Value : 1;

                if (part.Presentation.SlideIdList != null)
                    foreach (P.SlideId id in part.Presentation.SlideIdList.Elements<P.SlideId>())
                    {
                        SlidePart slidePart = (SlidePart)part.GetPartById(id.RelationshipId);
                        slides.Add(new Slide(this, slides.Count + 1, firstSlideNumber + slides.Count, slidePart));
                    }
            }
            Slides = new Slides(slides);
        }

        public Application Application { get; private set; }

        public string Name { get; private set; }

        public string Path { get; private set; }

        public string FullName { get; private set; }

        public Slides Slides { get; private set; }

        public PageSetup PageSetup { get; private set; }

        public SlideShowSettings SlideShowSettings { get; private set; }

        /// <summary>The window of the running slide show; null when none runs.</summary>
        public SlideShowWindow SlideShowWindow { get; internal set; }
    }

    public class Slides : IEnumerable
    {
        private readonly List<Slide> slides;

        internal Slides(List<Slide> slides)
        {
            this.slides = slides;
        }

        public int Count
        {
            get { return slides.Count; }
        }

        /// <summary>Index: 1-based position.</summary>
        public Slide this[object Index]
        {
            get
            {
                // Only numbers work here. PowerPoint's Slides.Item also takes a slide name, which
                // Convert.ToInt32 rejects with a FormatException.
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > slides.Count)
                    throw new COMException("Slides.Item : Integer out of range. " + i + " is not in the valid range of 1 to " + slides.Count + ".");
                return slides[i - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return slides.GetEnumerator();
        }
    }

    public class PageSetup
    {
        internal PageSetup(float width, float height)
        {
            SlideWidth = width;
            SlideHeight = height;
        }

        /// <summary>In points.</summary>
        public float SlideWidth { get; private set; }

        /// <summary>In points.</summary>
        public float SlideHeight { get; private set; }
    }

    public class SlideShowSettings
    {
        private readonly Presentation presentation;

        internal SlideShowSettings(Presentation presentation)
        {
            this.presentation = presentation;
        }

        /// <summary>
        /// Starts the slide show on the first slide: opens its window, then raises SlideShowBegin
        /// and SlideShowNextSlide.
        /// </summary>
        public SlideShowWindow Run()
        {
            if (presentation.SlideShowWindow != null)
                return presentation.SlideShowWindow;
            if (presentation.Slides.Count == 0)
                throw new COMException("SlideShowSettings.Run : The presentation has no slides.");

            Application application = presentation.Application;
            SlideShowWindow window = new SlideShowWindow(presentation);
            presentation.SlideShowWindow = window;
            application.SlideShowWindows.windows.Add(window);
            if (application.host != null)
                window.HWND = application.host.OpenSlideShowWindow(window);

            application.OnSlideShowBegin(window);
            application.OnSlideShowNextSlide(window);
            return window;
        }
    }
}
