/*
 * Records, at an absolute time, that a slide was shown with a given image, keeping only the slide
 * and image identifiers, both read-only after construction.
 */
using System;
using System.Xml.Serialization;

namespace Fenletor.CalvaZa.Core
{
    public class SlideShowEvent : Event
    {
        private int slideId;

        [XmlAttribute("ImageId")]
        private int imageId;

        public int SlideId
        {
            get { return this.slideId; }
        }

        public int ImageId
        {
            get { return this.imageId; }
        }

        /// <summary>
        /// Only slide.Identifier is taken, so a null slide throws here and no reference to the
        /// slide is kept.
        /// </summary>
        public SlideShowEvent(TimeSpan absoluteTime, Slide slide, int imageId)
            : base(absoluteTime, EventType.SlideShow)
        {
            this.slideId = slide.Identifier;
            this.imageId = imageId;
        }

        public SlideShowEvent(TimeSpan absoluteTime, int slideId, int imageId)
            : base(absoluteTime, EventType.SlideShow)
        {
            this.slideId = slideId;
            this.imageId = imageId;
        }
    }
}
