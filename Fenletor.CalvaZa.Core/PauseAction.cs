/*
 * Marks a pause at an absolute time; Clone builds a new pause at the same time, and ToString
 * prints the type name with that time.
 */
using System;

namespace Fenletor.CalvaZa.Core
{
    public class PauseAction : Action
    {
        public PauseAction(TimeSpan absoluteTime)
            : base(absoluteTime)
        {
        }

        public override object Clone()
        {
            return new PauseAction(this.AbsoluteTime);
        }

        public override string ToString()
        {
            return string.Format("{0} - Absolute Time : {1}", typeof(PauseAction).Name, this.AbsoluteTime.ToString());
        }
    }
}
