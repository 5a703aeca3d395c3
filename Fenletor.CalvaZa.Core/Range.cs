/*
 * Serializable integer range with settable ends, a derived Length, and value equality on both
 * ends.
 */
using System;

namespace Fenletor.CalvaZa.Core
{
    [Serializable]
    public class Range
    {
        private int start;

        public int Start
        {
            get { return start; }
            set { start = value; }
        }

        private int end;

        public int End
        {
            get { return end; }
            set { end = value; }
        }

        public int Length
        {
            get
            {
                // No ordering is enforced: Start 10 and End 4 give a Length of -6.
                return End - Start;
            }
        }

        public override int GetHashCode()
        {
            // Sums both hashes, so (2,5) and (5,2) hash alike though they are unequal.
            return Start.GetHashCode() + End.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Range))
                return false;
            Range r = obj as Range;
            return (Start.Equals(r.Start)) && (End.Equals(r.End));
        }
    }
}
