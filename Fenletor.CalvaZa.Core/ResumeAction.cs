/*
 * Action carrying only its inherited absolute time; Clone builds a new instance with that time,
 * and ToString prints the type name and time.
 */
using System;

namespace Fenletor.CalvaZa.Core
{
    public class ResumeAction : Action
    {
        public ResumeAction(TimeSpan absoluteTime)
            : base(absoluteTime)
        {
        }

        public override object Clone()
        {
            return new ResumeAction(AbsoluteTime);
        }

        public override string ToString()
        {
            return String.Format("{0} - Absolute Time : {1}", typeof(ResumeAction).Name, AbsoluteTime.ToString());
        }
    }
}
