/*
 * Holds one animation-show event: a time plus a slide id and an image id. Both ids are set once in
 * a constructor and only exposed through read-only getters. The base always receives
 * EventType.AnimationShow, so the event type is fixed for every instance.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Represent an animation event.
    /// </summary>
    public class AnimationShowEvent : Event
    {
        #region properties
        int slideId;
        /// <summary>
        /// The associate slide
        /// </summary>
        ///
        public int SlideId
        {
            get
            {
                return slideId;
            }
        }

        /// <summary>
        /// The associate image.
        /// </summary>
        [XmlAttribute("ImageId")]
        private int imageId;

        public int ImageId
        {
            get
            {
                return imageId;
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Takes the slide id from the PowerPoint slide's Identifier, so it needs a live Slide
        /// object.
        /// </summary>
        public AnimationShowEvent(TimeSpan absoluteTime, Slide slide, int imageId) 
            : base(absoluteTime, EventType.AnimationShow)
        {
            this.slideId = slide.Identifier;
            this.imageId = imageId;
        }

        /// <summary>
        /// Takes a slide id that is already known, with no PowerPoint object.
        /// </summary>
        public AnimationShowEvent(TimeSpan absoluteTime, int slideId, int imageId)
            : base(absoluteTime, EventType.AnimationShow)
        {
            this.slideId = slideId;
            this.imageId = imageId;
        }
        #endregion
        #region acces method
        #endregion

        #region APIS
        #endregion
    }
}
