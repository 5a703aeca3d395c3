using System;
using Fenletor.CalvaZa.Capture;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    /// <summary>
    /// Level meter of the grabbed audio, 0 to 32767 (short.MaxValue): Value is the loudest sample
    /// of the last block, Peak the loudest level of the last PeakHoldTime, held so that a poll
    /// between blocks still sees it. Blocks come on the graph's thread, polls on another.
    /// </summary>
    public class PeakLevelAudioHandler : IAudioHandler
    {
        internal const int PeakHoldTime = 1000; // ms

        object locker = new object();
        int value;
        int peak;
        int peakTime;

        public int Value
        {
            get { return value; }
        }

        public int Peak
        {
            get { return peak; }
        }

        /// <summary>
        /// A louder block raises the peak at once; once held for PeakHoldTime, the peak falls to
        /// the level of the block.
        /// </summary>
        public void FrameGrabbed(short[] left, short[] right)
        {
            int level = Math.Max(Level(left), Level(right));
            lock (locker)
            {
                value = level;
                if (level >= peak || Environment.TickCount - peakTime >= PeakHoldTime)
                {
                    peak = level;
                    peakTime = Environment.TickCount;
                }
            }
        }

        /// <summary>
        /// The largest magnitude of the samples; -32768 counts as 32767, the top of the meter.
        /// </summary>
        private static int Level(short[] samples)
        {
            int level = 0;
            foreach (short sample in samples)
                level = Math.Max(level, Math.Abs((int) sample));
            return Math.Min(level, short.MaxValue);
        }
    }
}
