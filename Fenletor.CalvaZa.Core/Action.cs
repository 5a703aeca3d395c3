/*
 * Abstract base for timed actions: stores an absolute time given at construction and settable
 * later, and makes each subclass supply its own Clone.
 */
using System;

namespace Fenletor.CalvaZa.Core
{
    public abstract class Action : SyncPoint, ICloneable
    {
        private TimeSpan absoluteTime;

        public TimeSpan AbsoluteTime
        {
            get { return absoluteTime; }
            set { absoluteTime = value; }
        }

        public Action(TimeSpan time)
        {
            absoluteTime = time;
        }
        public abstract object Clone();
    }
}
