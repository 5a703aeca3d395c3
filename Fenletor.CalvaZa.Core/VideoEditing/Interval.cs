/*
 * Holds a start and an end TimeSpan and derives the length in milliseconds; SplitMedias reads
 * TimecodeIn and Length to cut each piece.
 */
using System;

namespace Fenletor.CalvaZa.Core.VideoEditing
{
    public class Interval
    {
        /// <summary>
        /// Interval TimecodeIn
        /// Format : HH:mm:ss:fff
        /// </summary>
        public TimeSpan TimecodeIn { get; set; }

        /// <summary>
        /// Interval TimecodeOut
        /// Format : HH:mm:ss:fff
        /// </summary>
        public TimeSpan TimecodeOut { get; set; }

        /// <summary>
        /// Interval Length in milliseconds
        /// </summary>
        public double Length
        {
            get
            {
                // Negative when TimecodeOut is before TimecodeIn. After the one-argument
                // constructor TimecodeOut is zero, so a start of 00:00:05 gives -5000 until the
                // end is set.
                return (TimecodeOut - TimecodeIn).TotalMilliseconds;
            }
        }

        public Interval(TimeSpan timecodeIn)
        {
            this.TimecodeIn = timecodeIn;
            this.TimecodeOut = TimeSpan.Zero;
        }

        public Interval(TimeSpan timecodeIn, TimeSpan timecodeOut)
        {
            this.TimecodeIn = timecodeIn;
            this.TimecodeOut = timecodeOut;
        }

        public override String ToString()
        {
            return String.Format("Length : {0} ; TimecodeIn : {1} ; TimecodeOut : {2}", Length.ToString(), TimecodeIn.ToString(), TimecodeOut.ToString());
        }
    }
}
