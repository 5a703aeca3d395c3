// Stand-in for Microsoft.Office.Interop.PowerPoint.Presentation, Slides, PageSetup and
// SlideShowSettings, read from a .pptx file with DocumentFormat.OpenXml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Presentation
    {
        internal Presentation(Application application, string fileName)
        {
            Application = application;
            FullName = System.IO.Path.GetFullPath(fileName);
            Name = System.IO.Path.GetFileName(FullName);
            Path = System.IO.Path.GetDirectoryName(FullName);
            Saved = MsoTriState.msoTrue;
            SlideShowSettings = new SlideShowSettings(this);

            List<Slide> slides = new List<Slide>();
            using (PresentationDocument document = PresentationDocument.Open(FullName, false))
            {
                PresentationPart part = document.PresentationPart;
                P.SlideSize size = part.Presentation.SlideSize;
                PageSetup = new PageSetup(size == null ? 720f : size.Cx.Value / 12700f, size == null ? 540f : size.Cy.Value / 12700f);
                int firstSlideNumber = part.Presentation.FirstSlideNum != null ? part.Presentation.FirstSlideNum.Value : 1;

                Dictionary<uint, P.CommentAuthor> authors = new Dictionary<uint, P.CommentAuthor>();
                if (part.CommentAuthorsPart != null)
                    foreach (P.CommentAuthor author in part.CommentAuthorsPart.CommentAuthorList.Elements<P.CommentAuthor>())
                        authors[author.Id.Value] = author;

                if (part.Presentation.SlideIdList != null)
                    foreach (P.SlideId id in part.Presentation.SlideIdList.Elements<P.SlideId>())
                    {
                        SlidePart slidePart = (SlidePart)part.GetPartById(id.RelationshipId);
                        slides.Add(new Slide(this, slides.Count + 1, firstSlideNumber + slides.Count, (int)id.Id.Value, id.RelationshipId, slidePart, authors));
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

        public MsoTriState Saved { get; set; }

        /// <summary>Writes the notes edited since the file was opened back into the file.</summary>
        public void Save()
        {
            using (PresentationDocument document = PresentationDocument.Open(FullName, true))
            {
                PresentationPart part = document.PresentationPart;
                foreach (Slide slide in Slides)
                    slide.SaveNotes(part, (SlidePart)part.GetPartById(slide.relationshipId));
            }
            Saved = MsoTriState.msoTrue;
        }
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
