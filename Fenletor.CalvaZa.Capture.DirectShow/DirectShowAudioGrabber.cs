/*
 * Inserts a sample grabber and a null renderer into an existing DirectShow graph, so that a
 * device's audio passes through the grabber and is then discarded. Each buffer the grabber
 * delivers is handed to FrameGrabbed as separate left and right arrays of 16-bit samples.
 * Configure must run once, after the graph holds the device's filters, and ends by reading the
 * negotiated wave format into fields. While the graph runs, DirectShow calls BufferCB for each
 * buffer, and a reader-writer lock guards the reused copy buffer. Dispose removes and releases the
 * filters that Configure added.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using DirectShowLib;

namespace Fenletor.CalvaZa.Capture.DirectShow
{
    public class DirectShowAudioGrabber : ISampleGrabberCB, IAudioGrabber, IDisposable
    {
        public event FrameGrabbed_EventHandler FrameGrabbed;

        bool disposed = false;

        protected ISampleGrabber audioSampleGrabber;
        IBaseFilter audioGrabFlt;

        IBaseFilter nullRenderer;
        IGraphBuilder graphBuilder;
        ICaptureGraphBuilder2 captureGraphBuilder;
        DirectShowDevice audioDevice;

        /// <summary>
        /// Staging buffer for the raw samples of one callback: it starts at 32000 entries, only
        /// grows, and only its first BufferLen / 2 entries belong to the current buffer.
        /// </summary>
        short[] savedArray;
        ReaderWriterLock locker;

        bool isDVCapture;
        bool isVideoPreviewRendered;

        /// <summary>
        /// Copied from the connected WAVEFORMATEX by ReadConnectedAudioFormat, and zero when no
        /// format could be read.
        /// </summary>
        public int avgBytesPerSec;
        public int audioBlockAlign;

        int audioChannels;
        int audioSamplesPerSec;
        int audioBitsPerSample;

        bool formatRead;

        public DirectShowAudioGrabber(IGraphBuilder builder, ICaptureGraphBuilder2 captureBuilder, DirectShowDevice device, bool isDVCapture, bool isVideoPreviewRendered)
        {
            this.isVideoPreviewRendered = isVideoPreviewRendered;
            this.isDVCapture = isDVCapture;
            graphBuilder = builder;
            captureGraphBuilder = captureBuilder;
            audioDevice = device;
            
            savedArray = new short[32000];
            locker = new ReaderWriterLock();
        }

        ~DirectShowAudioGrabber()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing and finalizing take the same path, so the COM filters are released even when
        /// only the finalizer runs; the flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                DisposeDirectShowAudioGrabber();
            }

            disposed = true;
        }

        #region ISampleGrabberCB Members

        /// <summary>
        /// BufferLen is in bytes and is read as BufferLen / 2 signed 16-bit samples.
        /// </summary>
        int ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            // Waits up to 10 seconds for the lock; ReaderWriterLock throws ApplicationException on
            // timeout, and then no event is raised for this buffer.
            locker.AcquireWriterLock(10000);
            short[] leftSample;
            short[] rightSample;
            try
            {
                // Only buffers larger than 64000 bytes grow the array; smaller ones reuse it.
                if (savedArray.Length < BufferLen / 2)
                    savedArray = new short[BufferLen / 2];
                Marshal.Copy(pBuffer, savedArray, 0, BufferLen / 2); // pass copy, not the original array, to main thread.

                // New arrays on every callback, so listeners may keep them after the event returns.
                // The samples alternate left and right; an odd count gives the left one more.
                leftSample = new short[(BufferLen / 2 + 1) / 2];
                rightSample = new short[BufferLen / 4];

                // Even indexes go to the left array and odd ones to the right, which separates
                // channels only for interleaved 16-bit stereo. Example: BufferLen 10 gives samples
                // s0..s4, left {s0, s2, s4} and right {s1, s3}; at i = 4 the guard skips the
                // missing right sample.
                for (int i = 0; i < BufferLen / 2; i += 2)
                {
                    leftSample[i / 2] = savedArray[i];
                    if (i + 1 < BufferLen / 2)
                        rightSample[i / 2] = savedArray[(i + 1)];
                }
            }
            finally
            {
                locker.ReleaseLock();
            }

            // Raised after the lock is released, so slow handlers do not block the next callback
            // from writing the staging buffer.
            if (FrameGrabbed != null)
                FrameGrabbed(leftSample, rightSample);

            return 0;
        }

        int ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample)
        {
            Trace.Write("Audio sample ...");
            return 0;
        }

        #endregion

        #region Producers
        /// <summary>
        /// Expects the graph to already hold the device or, for DV with preview, a filter named DV
        /// Splitter. Any failing HRESULT throws through DsError, and filters already added stay in
        /// the graph for Dispose to remove.
        /// </summary>
        public void Configure()
        {
            int hr = 0;
            nullRenderer = new NullRenderer() as IBaseFilter;
            hr = graphBuilder.AddFilter(nullRenderer, "Null Renderer");
            DsError.ThrowExceptionForHR(hr);

            if (audioSampleGrabber == null)
                audioSampleGrabber = new SampleGrabber() as ISampleGrabber;

            if (audioSampleGrabber == null)
                return;

            audioGrabFlt = audioSampleGrabber as IBaseFilter;
            if (audioGrabFlt == null)
            {
                Marshal.ReleaseComObject(audioSampleGrabber);
                audioSampleGrabber = null;
                return;
            }

            AMMediaType m = new AMMediaType();

            m.majorType = MediaType.Audio;
            m.subType = MediaSubType.PCM;
            m.formatPtr = IntPtr.Zero;

            // Only the major and sub type are fixed, so any PCM rate or channel count is accepted.
            // This must be set before RenderStream connects the grabber. The agreed format is read
            // afterwards in ReadConnectedAudioFormat.
            hr = audioSampleGrabber.SetMediaType(m); // MUST
            DsError.ThrowExceptionForHR(hr);

            hr = graphBuilder.AddFilter(audioGrabFlt, "AudioGrabber");
            DsError.ThrowExceptionForHR(hr);

            // Keeps the grabber buffering samples; SetOneShot(false) below stops it from halting
            // the graph after the first sample.
            hr = audioSampleGrabber.SetBufferSamples(true); // MUST
            DsError.ThrowExceptionForHR(hr);

            hr = audioSampleGrabber.SetOneShot(false);
            DsError.ThrowExceptionForHR(hr);

            // Callback type 1 selects BufferCB, which receives a raw pointer and length, instead
            // of SampleCB.
            hr = audioSampleGrabber.SetCallback(this, 1);

            DsError.ThrowExceptionForHR(hr);

            // DV with video preview taps the DV Splitter already in the graph; DV without preview
            // renders the device's interleaved preview pin; any other device renders its audio
            // preview pin. Each route ends at the grabber and then the null renderer.
            if (isDVCapture)
            {
                if (isVideoPreviewRendered)
                {
                    // Replaces the graphBuilder field with the capture builder's graph, so the
                    // splitter lookup and the later RemoveFilter calls use that graph.
                    captureGraphBuilder.GetFiltergraph(out graphBuilder);

                    IBaseFilter dvSplitter;
                    hr = graphBuilder.FindFilterByName("DV Splitter", out dvSplitter);
                    DsError.ThrowExceptionForHR(hr);

                    hr = captureGraphBuilder.RenderStream(null, null, dvSplitter, audioGrabFlt, nullRenderer);
                    DsError.ThrowExceptionForHR(hr);

                    Marshal.ReleaseComObject(dvSplitter);
                }
                else
                {
                    IBaseFilter dvDevice = Marshal.BindToMoniker(audioDevice.GetIdentifier() as string) as IBaseFilter;
                    hr = captureGraphBuilder.RenderStream(PinCategory.Preview, MediaType.Interleaved, dvDevice, audioGrabFlt, nullRenderer);
                    DsError.ThrowExceptionForHR(hr);
                }
            }
            else
            {
                IBaseFilter audioDeviceFlt = Marshal.BindToMoniker(audioDevice.GetIdentifier() as string) as IBaseFilter;
                hr = captureGraphBuilder.RenderStream(PinCategory.Preview, MediaType.Audio, audioDeviceFlt, audioGrabFlt, nullRenderer);
                DsError.ThrowExceptionForHR(hr);
            }

            // Must follow RenderStream, since the grabber has a connected media type only once it
            // is connected.
            ReadConnectedAudioFormat();
        }

        /// <summary>
        /// Reads the format the grabber's input pin agreed on. It throws NotSupportedException if
        /// that format is not WAVEFORMATEX, and zeroes every format field when there is no grabber
        /// filter.
        /// </summary>
        private void ReadConnectedAudioFormat()
        {
            formatRead = false;

            if (audioGrabFlt != null)
            {
                AMMediaType media = new AMMediaType();
                media.formatType = FormatType.WaveEx;

                int hr = audioSampleGrabber.GetConnectedMediaType(media);
                DsError.ThrowExceptionForHR(hr);

                if ((media.formatType != FormatType.WaveEx) || (media.formatPtr == IntPtr.Zero))
                {
                    throw new NotSupportedException("Unknown Grabber Media Format");
                }

                WaveFormatEx audioFormat = (WaveFormatEx)Marshal.PtrToStructure(media.formatPtr, typeof(WaveFormatEx));

                avgBytesPerSec = audioFormat.nAvgBytesPerSec;
                audioBlockAlign = audioFormat.nBlockAlign;
                audioChannels = audioFormat.nChannels;
                audioSamplesPerSec = audioFormat.nSamplesPerSec;
                audioBitsPerSample = audioFormat.wBitsPerSample;

                // Frees the format block that GetConnectedMediaType allocated; its values were
                // already copied into fields.
                DsUtils.FreeAMMediaType(media);

                formatRead = true;
            }

            if (!formatRead)
            {
                avgBytesPerSec = 0;
                audioBlockAlign = 0;
                audioChannels = 0;
                audioSamplesPerSec = 0;
                audioBitsPerSample = 0;
            }
        }

        /// <summary>
        /// Each filter is removed from the graph before release, and removal errors are ignored so
        /// that release still happens. Nulling the fields makes a second call do nothing.
        /// </summary>
        private void DisposeDirectShowAudioGrabber()
        {
            if (audioGrabFlt != null)
            {
                try
                {
                    graphBuilder.RemoveFilter(audioGrabFlt);
                }
                catch
                {
                }

                Marshal.ReleaseComObject(audioGrabFlt);
                audioGrabFlt = null;
            }

            if (audioSampleGrabber != null)
            {
                Marshal.ReleaseComObject(audioSampleGrabber);
                audioSampleGrabber = null;
            }

            if (nullRenderer != null)
            {
                try
                {
                    graphBuilder.RemoveFilter(nullRenderer);
                }
                catch
                {
                }

                Marshal.ReleaseComObject(nullRenderer);
                nullRenderer = null;
            }
        }
        
        #endregion

        #region Implementation of CaptureControl
        /// <summary>
        /// These control methods have no body; callbacks arrive whenever the graph that holds the
        /// grabber runs.
        /// </summary>
        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Pause()
        {

        }

        public void Resume()
        {
        }
        #endregion
    }
}
