/*
 * Copies a time window of compressed ASF stream samples from a Windows Media reader to a writer,
 * serving as the reader's callback. The reader is driven by a user clock: when it reports Started,
 * the callback delivers time one second past the start, and each OnTime advances that by another
 * second until the window ends or the file ends. OnStreamSample writes samples from the first
 * clean point after the start, remapping stream numbers and shifting timestamps to the output
 * offset. Completion and failures are reported through events instead of exceptions thrown back to
 * the reader.
 */
using System;
using WindowsMediaLib;
using System.Runtime.InteropServices;

namespace Fenletor.Media.Edition
{
    class AsfReaderCallback : IWMReaderCallback, IWMStatusCallback, IWMReaderCallbackAdvanced, IDisposable
    {
        /// <summary>
        /// HRESULT for "not implemented"; throwing it from the allocation callbacks leaves buffer
        /// allocation to the reader.
        /// </summary>
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        public delegate void ErrorOccured_Delegate(Exception exception);
        public event ErrorOccured_Delegate	           ErrorOccured;
        public event EventHandler                      FileRead;
        public event EventHandler                      FileOpened;
        public event EventHandler                      FileStop;
        public event EventHandler                      FileClosed;

        /// <summary>
        /// Set on EndOfFile so OnTime stops requesting more time, and cleared again on Started.
        /// </summary>
        bool                           endOfFile = false;
        /// <summary>
        /// Last time handed to DeliverTime, in 100-nanosecond units.
        /// </summary>
        long                           currentTime;
        long                           starttime;
        long                           duration;
        long                           outputStartOffset;
        AsfStreamMapper                mapper;
        IWMReaderAdvanced              reader;
        IWMWriterAdvanced              writer;
        bool                           hasKeyframe;
        /// <summary>
        /// Becomes true once a clean-point sample has been written; after that every sample past
        /// the start is written.
        /// </summary>
        bool                           firstKeyframe;
        /// <summary>
        /// Whether the most recently written sample was a clean point, so a copy past the window
        /// only ends on a clean point.
        /// </summary>
        bool                           lastKeyframe;


        public IWMWriterAdvanced Writer
        {
            get { return writer; }
            set { writer = value; }
        }

        /// <summary>
        /// The multiplication by 10000 turns milliseconds into 100-nanosecond units, e.g. a start
        /// of 2000 becomes 20,000,000. The writer may be null here and set later through Writer
        /// before Started.
        /// </summary>
        public AsfReaderCallback(IWMReaderAdvanced reader, long starttime, long duration, IWMWriterAdvanced writer, long writerOffset, AsfStreamMapper mapper)
        {
            if (reader == null)
                throw new ArgumentNullException("Reader object must not be null.");
            if (starttime < 0)
                throw new ArgumentOutOfRangeException("Start time must be a positive value.");
            if(duration < 0)
                throw new ArgumentOutOfRangeException("Duration must be a positive value.");
            if (writerOffset < 0)
                throw new ArgumentOutOfRangeException("Duration must be a positive value.");

            this.reader     = reader;
            this.writer     = writer;
            this.mapper     = mapper;
            this.starttime  = starttime * 10000;
            this.duration   = duration * 10000;
            this.outputStartOffset = writerOffset * 10000;
        }


        /// <summary>
        /// Called only for decompressed output, which this copier does not expect, so any call is
        /// reported as an error.
        /// </summary>
        public void OnSample(int dwOutputNum, long cnsSampleTime, long cnsSampleDuration, SampleFlag dwFlags, INSSBuffer pSample, IntPtr pvContext)
        {
            if (ErrorOccured != null)
                ErrorOccured(new InvalidOperationException("Reader has get a decompressed sample."));
        }

        public void OnStatus(Status iStatus, int hr, AttrDataType dwType, IntPtr pValue, IntPtr pvContext)
        {
            // A failing HRESULT is reported, but the status is still handled below.
            if(hr < 0 && ErrorOccured != null)
                ErrorOccured(Marshal.GetExceptionForHR(hr));

            switch (iStatus)
            {
                case Status.Opened:
                    if (FileOpened != null)
                        FileOpened(this, null);
                    break;

                case Status.Started:
                    // When a handler is attached, a null writer is reported and no time is
                    // delivered.
                    if (writer == null && ErrorOccured != null)
                    {
                        ErrorOccured(new ArgumentException("Writer object must not be null to start reading the file."));
                        return;
                    }

                    try
                    {
                        firstKeyframe = false;
                        lastKeyframe = false;
                        this.currentTime = starttime;
                        // The first delivery covers one second past the start, e.g. 20,000,000
                        // becomes 30,000,000.
                        this.currentTime += 10000000;
                        reader.DeliverTime(currentTime);
                    }
                    catch (Exception exc)
                    {
                        if (ErrorOccured != null)
                            ErrorOccured(exc);
                    }

                    endOfFile = false;
                    break;

                case Status.Stopped:
                    if (FileStop != null)
                        FileStop(this, null);
                    break;

                case Status.EndOfFile:
                    endOfFile = true;
                    if (FileStop != null)
                        FileStop(this, null);
                    break;

                case Status.Closed:
                    if (FileClosed != null)
                        FileClosed(this, null);
                    break;
            }
        }

        public void AllocateForOutput(int dwOutputNum, int cbBuffer, out INSSBuffer ppBuffer, IntPtr pvContext)
        {
            throw new COMException("Buffer allocation is left to the reader.", E_NOTIMPL);
        }

        public void AllocateForStream(short wStreamNum, int cbBuffer, out INSSBuffer ppBuffer, IntPtr pvContext)
        {
            throw new COMException("Buffer allocation is left to the reader.", E_NOTIMPL);
        }

        public void OnOutputPropsChanged(int dwOutputNum, WindowsMediaLib.Defs.AMMediaType pMediaType, IntPtr pvContext)
        {
        }

        public void OnStreamSample(short wStreamNum, long cnsSampleTime, long cnsSampleDuration, SampleFlag dwFlags, INSSBuffer pSample, IntPtr pvContext)
        {
            // With start 20,000,000 and duration 50,000,000, samples after 70,000,000 are past the
            // window; a duration of zero means no end limit.
            if (duration > 0 && cnsSampleTime > (starttime + duration))
            {
                // We've reached the end of the sample hence stop reading.
                // This is done through raising a "file read" event.
                if (lastKeyframe)
                {
                    if (FileRead != null)
                        FileRead(this, null);
                    // Released here because this early return skips the finally below.
                    Marshal.ReleaseComObject(pSample);
                    return;
                }
            }

            try
            {
                // Equivalent to firstKeyframe or a clean-point sample, so output starts on a
                // keyframe.
                if ((!firstKeyframe && (dwFlags & SampleFlag.CleanPoint) != 0) || firstKeyframe)
                {
                    // Samples at or before the start are skipped; the finally still releases them.
                    if (cnsSampleTime <= starttime) return;

                    writer.WriteStreamSample(mapper.Map(wStreamNum), InputTimeToOutputTime(cnsSampleTime),
                        0, cnsSampleDuration, dwFlags, pSample);
                    firstKeyframe = true;
                    lastKeyframe = ((dwFlags & SampleFlag.CleanPoint) != 0);
                }
            }
            catch (COMException exc)
            {
                if (ErrorOccured != null)
                    ErrorOccured(exc);
            }
            finally
            {
                Marshal.ReleaseComObject(pSample);
            }
        }

        public void OnStreamSelection(short wStreamCount, short[] pStreamNumbers, StreamSelection[] pSelections, IntPtr pvContext)
        {
        }

        /// <summary>
        /// Advances the clock in one-second steps while within the window, or indefinitely when the
        /// duration is zero; once past the window or at end of file it raises FileRead instead.
        /// </summary>
        public void OnTime(long cnsCurrentTime, IntPtr pvContext)
        {
            if (!endOfFile && ((duration > 0 && currentTime < (starttime + duration)) || duration == 0))
            {
                try
                {
                    currentTime += 10000000;
                    reader.DeliverTime(currentTime);
                }
                catch (Exception exc)
                {
                    if (ErrorOccured != null)
                        ErrorOccured(exc);
                }
            }
            else if (FileRead != null)
                FileRead(this, null);
        }

        /// <summary>
        /// With start 20,000,000 and offset 10,000,000, an input time of 25,000,000 maps to
        /// 15,000,000.
        /// </summary>
        protected long InputTimeToOutputTime(long inputTime)
        {
            return inputTime - starttime + outputStartOffset;
        }

        /// <summary>
        /// Releases the reader and writer COM objects held by this callback.
        /// </summary>
        public void Dispose()
        {
            if (reader != null)
                Marshal.ReleaseComObject(reader);
            if (writer != null)
                Marshal.ReleaseComObject(writer);
        }
    }
}
