using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using Fenletor.CalvaZa.Capture.DirectShow.Format;
using DShow = Fenletor.CalvaZa.DirectShow;
using OutputFormat = Fenletor.CalvaZa.Capture.Format.OutputFormat;

namespace Fenletor.CalvaZa.Capture.DirectShow
{
    /// <summary>
    /// Capture engine on one DirectShow graph: the video and audio devices, the video preview in
    /// the preview window, the audio grabber feeding the audio handler and, for a recording, the
    /// filters of the output format writing the output file. Prepare, Start and Preview build the
    /// graph from the settings given before; Stop releases it. With DV capture the audio comes from
    /// the video device through the DV splitter.
    /// </summary>
    public class DirectShowCapture : ICapture
    {
        // VFW_E_CANNOT_CONNECT: the device gives no stream, as when another program holds it.
        internal const int VFW_E_CANNOT_CONNECT = unchecked((int) 0x80040217);
        // REGDB_E_CLASSNOTREG: the class is not registered on this machine.
        internal const int REGDB_E_CLASSNOTREG = unchecked((int) 0x80040154);

        IVideoDevice videoDevice;
        IAudioDevice audioDevice;
        // Kept as given; ISource has no members, so the graph captures the device's current input.
        ISource videoSource;
        DirectShowOutputFormat outputFormat;
        string outputFilename;
        IntPtr previewWindow;
        IAudioHandler audioHandler;
        VideoGrabber videoGrabber;
        int volume = 100;

        double frameRate;
        Size frameSize;
        int videoBitrate;
        // Audio defaults (kbit/s, Hz, bits, channels) for a recording whose settings are not given.
        int audioBitrate = 128;
        int audioSampleRate = 44100;
        short audioSampleSize = 16;
        short audioChannels = 2;

        IGraphBuilder graphBuilder;
        ICaptureGraphBuilder2 captureGraphBuilder;
        IMediaControl mediaControl;
        IVideoWindow videoWindow;
        Control previewControl;
        IBaseFilter videoFilter;
        IBaseFilter audioFilter;
        IBaseFilter dvSplitter;
        DirectShowDevice streamConfigDevice;
        DirectShowAudioGrabber audioGrabber;
        // The output format whose filters are in the graph, null while the graph does not record.
        DirectShowOutputFormat graphFormat;

        public override bool CaptureVideo { get; set; }
        public override bool CaptureAudio { get; set; }
        public override bool PreviewVideo { get; set; }
        public override bool PreviewAudio { get; set; }
        public override bool IsDVCapture { get; set; }

        #region Settings

        /// <summary>
        /// With erase, an existing file of that name is deleted first. A graph already prepared for
        /// a recording writes to the new file.
        /// </summary>
        public override void SetOutputFilename(string file, bool erase)
        {
            if (erase && File.Exists(file))
                File.Delete(file);
            outputFilename = file;
            if (graphFormat != null)
                graphFormat.ChangeOutputFilename(file);
        }

        public override string GetOutputFilename()
        {
            return outputFilename;
        }

        public override void SetOutputFormat(OutputFormat type)
        {
            outputFormat = type as DirectShowOutputFormat;
            if (type != null && outputFormat == null)
                throw new InvalidOutputFormatException(type.GetName() + " is not a DirectShow output format.");
        }

        public override OutputFormat GetOutputFormat()
        {
            return outputFormat;
        }

        public override string GetOutputFileExtension()
        {
            return outputFormat.GetFileExtension();
        }

        public override void SetPreviewWindow(IntPtr window)
        {
            previewWindow = window;
        }

        public override IntPtr GetPreviewWindow()
        {
            return previewWindow;
        }

        public override void SetOutputFrameRate(double rate)
        {
            frameRate = rate;
        }

        public override double GetOutputFrameRate()
        {
            return frameRate;
        }

        public override void SetOutputFrameSize(Size size)
        {
            frameSize = size;
        }

        public override Size GetOutputFrameSize()
        {
            return frameSize;
        }

        public override void SetOutputVideoBitrate(Int32 bitrate)
        {
            videoBitrate = bitrate;
        }

        public override Int32 GetOutputVideoBitrate()
        {
            return videoBitrate;
        }

        public override void SetAudioChannels(Int16 count)
        {
            audioChannels = count;
        }

        public override Int16 GetAudioChannels()
        {
            return audioChannels;
        }

        public override void SetAudioSampleRate(Int32 samplingRate)
        {
            audioSampleRate = samplingRate;
        }

        public override Int32 GetAudioSampleRate()
        {
            return audioSampleRate;
        }

        public override void SetOutputAudioBitrate(Int32 bitrate)
        {
            audioBitrate = bitrate;
        }

        public override Int32 GetOutputAudioBitrate()
        {
            return audioBitrate;
        }

        public override void SetAudioSampleSize(Int16 size)
        {
            audioSampleSize = size;
        }

        public override Int16 GetAudioSampleSize()
        {
            return audioSampleSize;
        }

        public override void SetVideoDevice(IVideoDevice device)
        {
            videoDevice = device;
        }

        public override IVideoDevice GetVideoDevice()
        {
            return videoDevice;
        }

        public override void SetAudioDevice(IAudioDevice device)
        {
            audioDevice = device;
        }

        public override IAudioDevice GetAudioDevice()
        {
            return audioDevice;
        }

        public override void SetVideoSource(ISource source)
        {
            videoSource = source;
        }

        /// <summary>
        /// The recording level of the audio device, 0 to 100; it applies at once to a built graph.
        /// A device without a mixer level keeps its own.
        /// </summary>
        public override void SetVolume(int vol)
        {
            volume = vol;
            IAMAudioInputMixer mixer = audioFilter as IAMAudioInputMixer;
            if (mixer != null && mixer.put_MixLevel(volume / 100.0) < 0)
                Trace.WriteLine("The audio device keeps its recording level.", "WARNING");
        }

        public override int GetVolume()
        {
            return volume;
        }

        public override void SetAudioHandler(IAudioHandler handler)
        {
            audioHandler = handler;
        }

        public override IAudioHandler GetAudioHandler()
        {
            return audioHandler;
        }

        public override void SetVideoGrabber(VideoGrabber grabber)
        {
            videoGrabber = grabber;
        }

        public override VideoGrabber GetVideoGrabber()
        {
            return videoGrabber;
        }

        /// <summary>
        /// Hands the output file and the settings of the captured streams to the output format:
        /// the video settings only when video is captured into a format with video, the audio
        /// settings likewise. Bitrates are in kbit/s, as the formats take them.
        /// </summary>
        private void ConfigureOutputFormat()
        {
            outputFormat.SetOutputFilename(outputFilename);
            if (CaptureVideo && outputFormat.HasVideo())
                outputFormat.SetVideoSettings(videoBitrate, frameSize, frameRate);
            if (CaptureAudio && outputFormat.HasAudio())
                outputFormat.SetAudioSettings(audioBitrate, audioSampleRate, audioSampleSize, audioChannels);
        }

        #endregion

        #region Capture control

        /// <summary>
        /// Builds the graph with the recording, replacing a preview graph, and leaves it stopped.
        /// </summary>
        public override void Prepare()
        {
            if (graphFormat == null)
            {
                Stop();
                BuildGraph(true);
            }
        }

        public override void Start()
        {
            Trace.WriteLine("#in# DirectShowCapture=>Start", "INFO");
            Prepare();
            DsError.ThrowExceptionForHR(mediaControl.Run());
        }

        public override void Preview()
        {
            Trace.WriteLine("#in# DirectShowCapture=>Preview", "INFO");
            if (graphBuilder == null)
                BuildGraph(false);
            DsError.ThrowExceptionForHR(mediaControl.Run());
        }

        public override void Pause()
        {
            if (mediaControl != null)
                DsError.ThrowExceptionForHR(mediaControl.Pause());
        }

        public override void Resume()
        {
            if (mediaControl != null)
                DsError.ThrowExceptionForHR(mediaControl.Run());
        }

        /// <summary>
        /// Stops the graph, which closes the output file, and releases it.
        /// </summary>
        public override void Stop()
        {
            if (graphBuilder == null)
                return;
            Trace.WriteLine("#in# DirectShowCapture=>Stop", "INFO");
            mediaControl.Stop();
            ReleaseGraph();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Stop();
        }

        #endregion

        #region Graph

        private void BuildGraph(bool record)
        {
            Trace.WriteLine("#in# DirectShowCapture=>BuildGraph record=" + record, "INFO");
            try
            {
                graphBuilder = (IGraphBuilder) Create(() => new FilterGraph(), "DirectShow");
                mediaControl = (IMediaControl) graphBuilder;
                captureGraphBuilder = (ICaptureGraphBuilder2) Create(() => new CaptureGraphBuilder2(), "DirectShow");
                DsError.ThrowExceptionForHR(captureGraphBuilder.SetFiltergraph(graphBuilder));

                if (videoDevice != null && (PreviewVideo || IsDVCapture || record && CaptureVideo))
                {
                    videoFilter = AddDevice(videoDevice, DeviceType.VideoDevice, "Video Capture Device");
                    ConfigureVideoInput();
                }
                if (audioDevice != null && !IsDVCapture && (PreviewAudio || record && CaptureAudio))
                {
                    audioFilter = AddDevice(audioDevice, DeviceType.AudioDevice, "Audio Capture Device");
                    using (DShow.SourceCollection sources = new DShow.SourceCollection(captureGraphBuilder, audioFilter, false))
                    {
                        if (sources.Count == 0)
                            throw new NoAudioSourceException(audioDevice);
                    }
                    SetVolume(volume);
                }

                // The recording is connected first; the previews take what the capture pins leave.
                if (record)
                    ConfigureRecording();
                if (PreviewVideo && videoFilter != null && previewWindow != IntPtr.Zero)
                    RenderVideoPreview();
                if (PreviewAudio && (IsDVCapture ? videoFilter : audioFilter) != null)
                {
                    IDevice device = IsDVCapture ? (IDevice) videoDevice : audioDevice;
                    audioGrabber = new DirectShowAudioGrabber(graphBuilder, captureGraphBuilder, (DirectShowDevice) device, IsDVCapture, dvSplitter != null);
                    if (audioHandler != null)
                        audioGrabber.FrameGrabbed += audioHandler.FrameGrabbed;
                    audioGrabber.Configure();
                }
            }
            catch
            {
                ReleaseGraph();
                throw;
            }
        }

        /// <summary>
        /// Creates a DirectShow object; a class that is not registered must be installed.
        /// </summary>
        internal static object Create(Func<object> create, string name)
        {
            try
            {
                return create();
            }
            catch (COMException e) when (e.ErrorCode == REGDB_E_CLASSNOTREG)
            {
                throw new MustBeInstalledException(name, e);
            }
        }

        /// <summary>
        /// Binds the device's moniker and adds the filter to the graph. A moniker that no longer
        /// binds is a device that has been removed.
        /// </summary>
        private IBaseFilter AddDevice(IDevice device, DeviceType type, string name)
        {
            IBaseFilter filter;
            try
            {
                filter = (IBaseFilter) Marshal.BindToMoniker(device.GetIdentifier() as string);
            }
            catch (Exception e)
            {
                throw new DeviceNotFoundException("The device '" + device.GetName() + "' cannot be found.", type, e);
            }
            int hr = graphBuilder.AddFilter(filter, name);
            if (hr < 0)
                Marshal.ReleaseComObject(filter);
            DsError.ThrowExceptionForHR(hr);
            return filter;
        }

        /// <summary>
        /// Gives the device the stream configuration of its capture pin in this graph, then sets
        /// the input frame rate and the smallest input size at least as tall as the output. A DV
        /// stream keeps its own format; a device that refuses a format keeps its current one.
        /// </summary>
        private void ConfigureVideoInput()
        {
            if (IsDVCapture)
                return;
            object streamConfig;
            int hr = captureGraphBuilder.FindInterface(PinCategory.Capture, MediaType.Video, videoFilter, typeof(IAMStreamConfig).GUID, out streamConfig);
            if (hr < 0)
                return;
            streamConfigDevice = (DirectShowDevice) videoDevice;
            streamConfigDevice.StreamConfig = streamConfig as IAMStreamConfig;
            try
            {
                if (frameRate > 0)
                    videoDevice.SetInputFrameRate(frameRate);
                if (!frameSize.IsEmpty)
                    videoDevice.SetInputFrameSize(videoDevice.GetInputFrameSizeFor(frameSize));
            }
            catch (Exception e)
            {
                Trace.WriteLine("The video device keeps its format: " + e.Message, "WARNING");
            }
        }

        /// <summary>
        /// Builds the output format's filters from the video device (capture pin) and the audio
        /// device, or the DV device for both. The formats cannot tell which device is in use.
        /// </summary>
        private void ConfigureRecording()
        {
            if (outputFormat == null || outputFilename == null)
                throw new InvalidOutputFormatException("No output format or output file is set for the recording.");
            ConfigureOutputFormat();
            graphFormat = outputFormat;
            IBaseFilter audioSource = IsDVCapture ? videoFilter : audioFilter;
            try
            {
                graphFormat.Create(captureGraphBuilder);
                graphFormat.Configure(captureGraphBuilder, CaptureVideo ? videoFilter : null, CaptureAudio ? audioSource : null);
            }
            catch (DeviceInUseException e)
            {
                if (e.Device == null)
                    e.Device = videoDevice;
                throw;
            }
        }

        /// <summary>
        /// Renders the preview pin into the preview window, which the video fills. A DV stream goes
        /// through a DV splitter, named as the audio grabber looks for it.
        /// </summary>
        private void RenderVideoPreview()
        {
            Guid type = MediaType.Video;
            if (IsDVCapture)
            {
                dvSplitter = (IBaseFilter) Create(() => new DVSplitter(), "DV Splitter");
                DsError.ThrowExceptionForHR(graphBuilder.AddFilter(dvSplitter, "DV Splitter"));
                type = MediaType.Interleaved;
            }
            int hr = captureGraphBuilder.RenderStream(PinCategory.Preview, type, videoFilter, dvSplitter, null);
            if (hr == VFW_E_CANNOT_CONNECT)
                throw new DeviceInUseException(videoDevice);
            DsError.ThrowExceptionForHR(hr);

            videoWindow = (IVideoWindow) graphBuilder;
            DsError.ThrowExceptionForHR(videoWindow.put_Owner(previewWindow));
            DsError.ThrowExceptionForHR(videoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipChildren | WindowStyle.ClipSiblings));
            previewControl = Control.FromHandle(previewWindow);
            if (previewControl != null)
            {
                previewControl.Resize += PreviewControl_Resize;
                PreviewControl_Resize(previewControl, EventArgs.Empty);
            }
            DsError.ThrowExceptionForHR(videoWindow.put_Visible(OABool.True));
        }

        private void PreviewControl_Resize(object sender, EventArgs e)
        {
            videoWindow.SetWindowPosition(0, 0, previewControl.ClientSize.Width, previewControl.ClientSize.Height);
        }

        private void ReleaseGraph()
        {
            if (previewControl != null)
                previewControl.Resize -= PreviewControl_Resize;
            previewControl = null;
            if (videoWindow != null)
            {
                videoWindow.put_Visible(OABool.False);
                videoWindow.put_Owner(IntPtr.Zero);
            }
            videoWindow = null;
            if (audioGrabber != null)
                audioGrabber.Dispose();
            audioGrabber = null;
            if (graphFormat != null)
                graphFormat.Dispose();
            graphFormat = null;
            if (streamConfigDevice != null)
            {
                Release(streamConfigDevice.StreamConfig);
                streamConfigDevice.StreamConfig = null;
            }
            streamConfigDevice = null;

            Release(dvSplitter);
            Release(videoFilter);
            Release(audioFilter);
            Release(captureGraphBuilder);
            Release(graphBuilder);
            dvSplitter = videoFilter = audioFilter = null;
            captureGraphBuilder = null;
            graphBuilder = null;
            mediaControl = null;
        }

        private static void Release(object comObject)
        {
            if (comObject != null)
                Marshal.ReleaseComObject(comObject);
        }

        #endregion
    }
}
