/*
 * Keeps an ordered list of time intervals. SetFirstInterval creates the first interval and records
 * Start, AddInterval appends more, and SetLastInterval sets the TimecodeOut of the last one.
 * UpdateIntervals trims the list back to a rollback time and marks HasRollback. Intervals exposes
 * the internal list itself, so callers share and can change it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Text;

namespace Fenletor.CalvaZa.Core.VideoEditing
{
    public class IntervalManager
    {
        TimeSpan start ;
        List<Interval> intervals;
        bool hasRollback;

        public TimeSpan Start { 
            get { return start; } 
        }

        public List<Interval> Intervals { get { return intervals; } }

        public bool HasRollback { get { return hasRollback; } set { hasRollback = value; } }

        public IntervalManager()
        {
            intervals = new List<Interval>();             
        }

        public void AddInterval(Interval interval)
        {
            intervals.Add(interval);
        }

        /// <summary>
        /// Example with intervals [10s–20s], [30s–40s] and [50s–open]: a rollback to 35s sets the
        /// second interval's out to 35s and removes the third. A rollback to 30s equals the second
        /// interval's TimecodeIn, so that interval and all later ones are removed. An interval
        /// whose TimecodeOut is still TimeSpan.Zero also receives the rollback time as its out.
        /// HasRollback becomes true even when nothing changed.
        /// </summary>
        public void UpdateIntervals(TimeSpan timeToRollback)
        {
            for (int i = 0; i < intervals.Count; i++)
            {
                if (timeToRollback == intervals[i].TimecodeIn)
                {
                    clearIntervalsAfter(i);
                }
                else if (
                        (timeToRollback >= intervals[i].TimecodeIn && timeToRollback <= intervals[i].TimecodeOut) ||   //le temps choisi est dans l'intervalle
                        (intervals[i].TimecodeOut == TimeSpan.Zero)                                                     // le timecodeOut n'a pas été défini
                        )
                {
                    intervals[i].TimecodeOut = timeToRollback;
                    i++;
                    clearIntervalsAfter(i);
                }                
            }
            hasRollback = true;
        }

        /// <summary>
        /// Removes everything from index to the end, including index itself; the loop re-reads
        /// Count because each removal shortens the list.
        /// </summary>
        private void clearIntervalsAfter(int index)
        {
            while (index < intervals.Count)
            {
                intervals.Remove(intervals[index]);
            }
        }

        /// <summary>
        /// Acts only on an empty list, so repeated calls keep the first start time; Start stays
        /// TimeSpan.Zero until this runs.
        /// </summary>
        public void SetFirstInterval(TimeSpan currentTime)
        {
            if (intervals.Count == 0)
            {
                start = currentTime;
                intervals.Add(new Interval(currentTime));
            }
        }

        /// <summary>
        /// Does nothing when the list is empty.
        /// </summary>
        public void SetLastInterval(TimeSpan currentTime)
        {
            if (intervals.Count > 0)
            {
                intervals[intervals.Count - 1].TimecodeOut = currentTime;
            }
        }

        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("\r\nIntervals.Start=" +start);
            for (int i = 0; i < Intervals.Count; i++)
            {
                buffer.Append("\r\n\nIntervals.Interval=" + Intervals[i].ToString());
            }

            return buffer.Append("\r\n").ToString();
        }
    }
}
