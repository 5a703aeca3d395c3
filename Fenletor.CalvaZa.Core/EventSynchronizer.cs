using System;
using Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Represent any synchronization between a slideshow event and a PowerPoint event.
    /// </summary>
    public abstract class EventSynchronizer : IDisposable
    {
        #region properties

        protected Synchronizer synchronization;
        protected TimeSpan time;
        protected Microsoft.Office.Interop.PowerPoint.Slide pptSlide;
        #endregion

        #region events
        public delegate void Synchronizer_EventSynchronized(int slideNumber);
        public event Synchronizer_EventSynchronized EventSynchronized;
        #endregion

        #region methodds

        public abstract void Dispose();

        /// <summary>
        /// Constructor class.
        /// </summary>
        /// <param name="sync">the synchronizer.</param>
        /// <param name="slide">the PowerPoint slide.</param>
        public EventSynchronizer(ref Synchronizer sync, Microsoft.Office.Interop.PowerPoint.Slide slide)
        {
            this.synchronization = sync;
            // The time is taken when the event object is built, not when the worker later
            // synchronizes it, so queue delay does not shift the timeline.
            this.time = DateTime.Now.TimeOfDay;
            this.pptSlide = slide;
        }

        /// <summary>
        /// Launch the synchronization.
        /// </summary>
        /// <param name="param"></param>
        public virtual void Synchronize(object param)
        {
            if (this.EventSynchronized != null)
            {
                // Subscribers get the slide number, its position in the show.
                EventSynchronized(pptSlide.SlideNumber);
            }
        }

        /// <summary>
        /// Launch the synchronization.
        /// </summary>
        public virtual void Synchronize(int slideID, int transcriptID, TimeSpan time)
        {
        }
        #endregion
    }
}
