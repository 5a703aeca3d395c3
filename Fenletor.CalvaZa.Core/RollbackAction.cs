/*
 * An action stamped with its absolute time that also carries the time to roll back to. Clone
 * copies both values and ToString shows both.
 */
using System;

namespace Fenletor.CalvaZa.Core
{
    public class RollbackAction : Action
    {

        private TimeSpan rollbackTo;

        public TimeSpan RollbackTo
        {
            get { return rollbackTo; }
            set { rollbackTo = value; }
        }
        public RollbackAction(TimeSpan absoluteTime, TimeSpan rollbackTo) : base(absoluteTime) {
            this.rollbackTo = rollbackTo;
        }

        /// <summary>
        /// TimeSpan is a value type, so the clone shares no state with this action.
        /// </summary>
        public override object Clone()
        {
          return new RollbackAction(this.AbsoluteTime, this.RollbackTo);

        }
        public override string ToString()
        {
            return string.Format("{0} - Absolute Time : {1} ; Rollback To : {2}", typeof(RollbackAction).Name, this.AbsoluteTime.ToString(), this.RollbackTo.ToString());
        }


    }

 
}
