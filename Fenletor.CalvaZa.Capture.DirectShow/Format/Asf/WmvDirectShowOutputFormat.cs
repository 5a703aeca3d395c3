/*
 * Extends the WMA recorder to write audio and video into a Windows Media file. Its constructor
 * runs the base codec search, then requires a codec named Windows Media Video 9 and throws a
 * CaptureException if there is none. Configure lets the base create the mux, which runs the
 * overridden ConfigureAsfWriter so the profile includes a video stream. It then turns on
 * deinterlacing and connects the video source, either directly or, when one filter supplies both
 * streams, through a DV splitter. Desinterlace is private and is called only from Configure.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;
using DirectShowLib;
using Fenletor.CalvaZa.Capture.DirectShow.WindowsMediaFormat;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format.Asf
{

	/// <summary>
	/// Recorder for Microsoft Windows Media (.wmv).
	/// </summary>
	public class WmvDirectShowOutputFormat : WmaDirectShowOutputFormat
	{
		/// <summary>
		/// Set in the constructor and non-null on any constructed instance, because the constructor
		/// throws otherwise.
		/// </summary>
		protected WindowsMediaFormatWM9VideoCodec wm9VideoCodec;

		/// <summary>
		/// Creates a WmvDirectShowOutputFormat.
		/// </summary>
		public WmvDirectShowOutputFormat() : base()
		{
			// codecsProvider was created by the base constructor, which runs first; the last codec
			// with the exact name wins.
			List<IWM9VideoCodec> videoCodecs = codecsProvider.GetVideoCodecs();
			foreach (WindowsMediaFormatWM9VideoCodec wm9VCodec in videoCodecs)
			{
				if ("Windows Media Video 9".Equals(wm9VCodec.GetName()))
				{
					wm9VideoCodec = wm9VCodec;
				}
			}
			if (wm9VideoCodec == null) {
				Trace.WriteLine("Unable to find the Windows Media Video 9 codec. The following codecs are installed:", "ERROR");
				Trace.IndentLevel += 4;
				foreach (WindowsMediaFormatWM9VideoCodec wm9VCodec in videoCodecs)
				{
					Trace.WriteLine(wm9VCodec.GetName());
				}
				Trace.IndentLevel -= 4;
				throw new CaptureException("Unable to find the Windows Media Video 9 codec.");
			}
		}

		
		/// <summary>
		/// Creates the recorder.
		/// </summary>
		/// <param name="captureGraphBuilder">The capture graph builder of the DirectShow engine</param>
		public override void Create(ICaptureGraphBuilder2 captureGraphBuilder)
		{
			base.Create(captureGraphBuilder);
		}
		
		public override void Configure(ICaptureGraphBuilder2 captureGraphBuilder, IBaseFilter videoSource, IBaseFilter audioSource)
		{
			// The base call creates muxFilter and, through virtual dispatch, runs this class's
			// ConfigureAsfWriter, so the profile already contains video before any pin is
			// connected.
			base.Configure(captureGraphBuilder, videoSource, audioSource);
			// Deinterlacing is set on the ASF writer, before the video stream is connected to it.
			this.Desinterlace(muxFilter);
			// With separate sources, the capture pin is first tried as interleaved media and then
			// as plain video; a cannot-connect result on the fallback becomes
			// DeviceInUseException, and any other failure HRESULT is thrown by WMError.
			if (this.videoConfigured && videoSource != audioSource) {
				Guid cat = PinCategory.Capture;
				Guid type = MediaType.Interleaved;
				int hr = captureGraphBuilder.RenderStream(cat, type, videoSource, null, muxFilter);
				if (hr < 0) {
					type = MediaType.Video;
					hr = captureGraphBuilder.RenderStream(cat, type, videoSource, null, muxFilter);
					if (hr == DirectShowCapture.VFW_E_CANNOT_CONNECT)
						throw new DeviceInUseException();
					else if (hr < 0) {
						WindowsMediaLib.WMError.ThrowExceptionForHR(hr);
						return;
					}
				}
			} else if (this.videoConfigured && videoSource == audioSource) {
				Trace.WriteLine("[WMV] Rendering interleaved dv to wmv");

				// With one source for both streams, a splitter named DV Splitter Capture is reused
				// if the graph already holds one; a new DVSplitter is added under that name when
				// the lookup returns this HRESULT.
				IBaseFilter splitter = null;
				IGraphBuilder graph;
				captureGraphBuilder.GetFiltergraph(out graph);
				try {
					int hr = graph.FindFilterByName("DV Splitter Capture", out splitter);
					if (hr == unchecked((int) 0x80040216)) {
						splitter = new DVSplitter() as IBaseFilter;
						graph.AddFilter(splitter, "DV Splitter Capture");
					}
					
					Guid cat = PinCategory.Capture;
					Guid type = MediaType.Interleaved;
					// The interleaved capture pin is routed through the splitter into the mux, and
					// the splitter's remaining outputs are then rendered into the mux too.
					hr = captureGraphBuilder.RenderStream(cat, type, videoSource, splitter, muxFilter);
					DsError.ThrowExceptionForHR(hr);
					
					hr = captureGraphBuilder.RenderStream(null, null, splitter, null, muxFilter);
					DsError.ThrowExceptionForHR(hr);
				} finally {
					// Only the local references from the lookup or creation and from
					// GetFiltergraph are released; a splitter added to the graph stays held by the
					// graph.
					if (splitter != null)
						Marshal.ReleaseComObject(splitter);
					Marshal.ReleaseComObject(graph);
				}
			}
		}

		private void Desinterlace(IBaseFilter muxer)
		{
			DirectShowLib.IServiceProvider serviceProvider;
			Guid writerAdvanced2Iid = new Guid("962dc1ec-c046-4db8-9cc7-26ceae500817");
			DsGuid serviceGuid = DsGuid.FromGuid(writerAdvanced2Iid);
			object unknown = null;

			try
			{
				// A muxer that does not expose IServiceProvider throws InvalidCastException, which
				// is caught, so deinterlacing is simply skipped.
				serviceProvider = (DirectShowLib.IServiceProvider) muxer;
				// The same GUID is passed as both service and interface id, and the setting is
				// applied only when hr is 0.
				int hr = serviceProvider.QueryService(serviceGuid, serviceGuid, out unknown);
				WindowsMediaLib.IWMWriterAdvanced2 writer = unknown as WindowsMediaLib.IWMWriterAdvanced2;
				if (hr == 0)
				{
					// Builds the DWORD value 1 as four little-endian bytes: a shift of 0 gives 1,
					// and shifts of 8, 16 and 24 give 0, so the array is {1, 0, 0, 0}.
					byte[] deinterlaceMode = new byte[4];
					for (int subIndex = 0; subIndex < 4; subIndex++)
					{
						deinterlaceMode[subIndex] = (byte)((1 >> (subIndex * 8)) & 0xFF);
					}
					writer.SetInputSetting(0, "DeinterlaceMode", WindowsMediaLib.AttrDataType.DWORD, deinterlaceMode, 4);
				}
			}
			catch (InvalidCastException)
			{}
			finally
			{
				// The queried object is released whether or not the setting was applied.
				if (unknown != null)
					Marshal.ReleaseComObject(unknown);
			}
		}
		
		/// <summary>
		/// Returns the extension to use for output file written by this recorder.
		/// </summary>
		/// <returns>Returns .wmv</returns>
		public override string GetFileExtension()
		{
			return ".wmv";
		}
		
		/// <summary>
		/// Returns the name to display for this recorder.
		/// </summary>
		/// <returns>Returns the name to display for this recorder.</returns>
		public override string GetName()
		{
			return "Windows media video (.wmv)";
		}
		
		/// <summary>
		/// Returns true if this recorder writes an audio stream.
		/// </summary>
		/// <returns>Returns true.</returns>
		public override bool HasAudio()
		{
			return true;
		}
		
		/// <summary>
		/// Return true if this recorder writes a video stream.
		/// </summary>
		/// <returns>Returns true.</returns>
		public override bool HasVideo()
		{
			return true;
		}
		
		/// <summary>
		/// Like the base version, but also adds a video stream.
		/// </summary>
		protected override void ConfigureAsfWriter(IBaseFilter asfWriterFilter)
		{
			// Repeats the base audio setup instead of calling the base method, which would declare
			// no video stream.
			if (wm9AudioCodec == null)
				throw new CaptureException("Unable to find the Windows Media Audio 9 codec.");
			WindowsMediaLib.IConfigAsfWriter iConfigAsfWriter = asfWriterFilter as WindowsMediaLib.IConfigAsfWriter;
			WindowsMediaFormatWM9FormatsProvider formatProvider = new WindowsMediaFormatWM9FormatsProvider();

			int audioFormatIndex = formatProvider.GetAudioFormat(MediaType.Audio, (int) wm9AudioCodec.GetIdentifier(), audioBitrate, samplingRate, channels);
						

			AsfProfileBuilder builder = new AsfProfileBuilder();
			
			builder.SetName("FenletorTimecoderCustomProfile");
			builder.SetDescription("This is a custom profile generated by Fenletor CalvaZa.");
			if (audioConfigured) {
				builder.HasAudioStream(true);
				builder.IsAudioVBR(false);
				if (wm9AudioCodec != null) {
					builder.IsAudioCompressed(true);
					builder.SetAudioCodecIndex((int) wm9AudioCodec.GetIdentifier());
					builder.SetAudioFormatIndex(audioFormatIndex);
				} else {
					builder.IsAudioCompressed(false);
				}
				builder.SetAudioBufferWindow(3000);
			}
			if (videoConfigured) {
				builder.HasVideoStream(true);
				if (wm9VideoCodec != null) {
					builder.SetVideoCodecIndex((int) wm9VideoCodec.GetIdentifier());
					builder.IsVideoCompressed(true);
				} else {
					builder.IsVideoCompressed(false);
					builder.SetPixelFormat(Fenletor.CalvaZa.DirectShow.PixelFormat.RGB24);
				}
				// videoBitrate is multiplied by 1000, so a value of 800 reaches the profile as
				// 800000.
				builder.SetVideoBitrate(videoBitrate * 1000);
				builder.IsVideoVBR(false);
				builder.SetFrameSize(frameSize.Width, frameSize.Height);
				// Any fractional frame rate is truncated, so 29.97 would become 29.
				builder.SetVideoFPS((int) frameRate);
				builder.SetVideoQuality(100);
				builder.SetVideoSecondsPerKeyframe(1);
				builder.SetVideoBufferWindow(6000);
			}
			
			// Errors are handled as in the base: a null profile or a COMException while applying
			// it becomes a CaptureException.
			WindowsMediaLib.IWMProfile prof = builder.Build();
			if (prof == null)
				throw new CaptureException("Unable to configure ASF writer.");
			
			try {
				iConfigAsfWriter.ConfigureFilterUsingProfile(prof);
			} catch (COMException e) {
				throw new CaptureException("Unable to configure ASF writer.", e);
			}
		}
	
	}


}
