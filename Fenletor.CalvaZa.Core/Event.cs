using System;
using System.Xml.Serialization;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Base of all recorded events. The type is fixed at construction, while the absolute time can
    /// still be changed.
    /// </summary>
    public abstract class Event : SyncPoint, ICloneable
    {
        #region properties

        private EventType type;
        private TimeSpan absoluteTime;
        #endregion

        #region acces properties

        /// <summary>
        /// The event type.
        /// </summary>
        public EventType Type
        {
            get
            {
                return type;
            }
        }
        #endregion

        #region constructor

        public Event(TimeSpan absoluteTime, EventType type)
        {
            this.absoluteTime = absoluteTime;
            this.type = type;
        }
        
        
        #region access method

        /// <summary>
        /// Get absolute time.
        /// </summary>
        public TimeSpan AbsoluteTime
        {
            get { return absoluteTime; }
            set { absoluteTime = value; }
        }
        #endregion

        #region APIS

        /// <summary>
        /// Convert the Event object in a string.
        /// </summary>
        /// <returns>the Event object represented in a string.</returns>
        public override string ToString()
        {
            // Always prints the base name Event, whatever the subclass.
            return String.Format("{0} - Event Type : {1} ; Absolute Time : {2}", typeof(Event).Name, this.Type.ToString(), this.AbsoluteTime.ToString());
        }

        /// <summary>
        /// Cloning an Event is not supported.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Always throws, even though the class implements ICloneable.
            throw new NotSupportedException();
        }
        #endregion
        #endregion
    }
}
