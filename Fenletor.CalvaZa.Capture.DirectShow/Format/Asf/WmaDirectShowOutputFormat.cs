/*
 * Records audio-only Windows Media files through a DirectShow capture graph. The constructor picks
 * a WMA 9 codec once. Configure, given the graph builder, creates the ASF mux and its file writer,
 * calls the overridable ConfigureAsfWriter to apply a profile built from the inherited audio
 * settings, and then connects the audio capture pin. The mux and file writer are kept in protected
 * fields, so subclasses and ChangeOutputFilename can reach them, and Dispose releases both.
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
	/// Recorder for Microsoft Windows Media Audio (.wma).
	/// </summary>
	public class WmaDirectShowOutputFormat : DirectShowOutputFormat
	{
		/// <summary>
		/// Guards Dispose so the COM objects are released and base.Dispose runs at most once per
		/// instance.
		/// </summary>
		private bool disposed = false;
		
		/// <summary>
		/// Set by Configure through SetOutputFileName; null before that and again after Dispose.
		/// </summary>
		protected IBaseFilter muxFilter;		
		protected IFileSinkFilter fileWriterFilter;
		protected IWM9CodecsProvider codecsProvider;
		protected WindowsMediaFormatWM9AudioCodec wm9AudioCodec;

		public WmaDirectShowOutputFormat()
		{
			codecsProvider = new WindowsMediaFormatWM9CodecsProvider();
			List<IWM9AudioCodec> audioCodecs = codecsProvider.GetAudioCodecs();
			WindowsMediaFormatWM9AudioCodec wma9Codec = null;
			WindowsMediaFormatWM9AudioCodec wma91Codec = null;
			WindowsMediaFormatWM9AudioCodec wma92Codec = null;
			// Each installed audio codec is compared against three exact names; if two codecs
			// share a name, the later one in the list wins.
			foreach (WindowsMediaFormatWM9AudioCodec codec in audioCodecs)
			{
				if ("Windows Media Audio 9.2".Equals(codec.GetName()))
				{
					wma92Codec = codec;
				}
				if ("Windows Media Audio 9.1".Equals(codec.GetName()))
				{
					wma91Codec = codec;
				}
				if ("Windows Media Audio 9".Equals(codec.GetName()))
				{
					wma9Codec = codec;
				}
			}
			// When none of the three is found, the constructor only logs the installed names and
			// returns, leaving wm9AudioCodec null; the failure surfaces later as a
			// CaptureException from ConfigureAsfWriter.
			if (wma92Codec == null && wma91Codec == null && wma9Codec == null)
			{
				Trace.WriteLine("Unable to find the Windows Media Audio 9[.1|.2] codec. The following codecs are installed:", "ERROR");
				Trace.IndentLevel += 4;
				foreach (WindowsMediaFormatWM9AudioCodec codec in audioCodecs)
				{
					Trace.WriteLine(codec.GetName());
				}
				Trace.IndentLevel -= 4;
				return;
			}
			// The newest version is preferred: with 9 and 9.1 both installed, 9.1 is used.
			if (wma92Codec != null)
				wm9AudioCodec = wma92Codec;
			else if (wma91Codec != null)
				wm9AudioCodec = wma91Codec;
			else if (wma9Codec != null)
				wm9AudioCodec = wma9Codec;
		}
		
		protected override void Dispose(bool disposing)
		{
			if (!disposed) {
				// The finally block runs base.Dispose even if releasing a COM object throws; in
				// that case disposed stays false.
				try {
					if (muxFilter != null)
						Marshal.ReleaseComObject(muxFilter);
					muxFilter = null;
					if (fileWriterFilter != null)
						Marshal.ReleaseComObject(fileWriterFilter);
					fileWriterFilter = null;
					disposed = true;
				} finally {
					base.Dispose(disposing);
				}
			}
		}
		
		public override void Create(ICaptureGraphBuilder2 captureGraphBuilder)
		{
		}
		
		public override void Configure(ICaptureGraphBuilder2 captureGraphBuilder, IBaseFilter videoSource, IBaseFilter audioSource)
		{
			// One call creates the ASF mux and its file sink and stores both in the fields;
			// ConfigureAsfWriter then runs before any stream is rendered into the mux.
			int hr = captureGraphBuilder.SetOutputFileName(MediaSubType.Asf, this.outputFilename, out muxFilter, out fileWriterFilter);
			DsError.ThrowExceptionForHR(hr);
		
			ConfigureAsfWriter(muxFilter);
			
			// Audio is connected here only when it comes from a filter separate from the video
			// source; when one filter supplies both, nothing is rendered here, and
			// WmvDirectShowOutputFormat handles that case through a DV splitter.
			if (audioConfigured && videoSource != audioSource) {
				Guid cat = PinCategory.Capture;
				Guid type = MediaType.Audio;
				hr = captureGraphBuilder.RenderStream(cat, type, audioSource, null, muxFilter);
				DsError.ThrowExceptionForHR(hr);
			}
		}
		
		public override void ChangeOutputFilename(string filename)
		{
			// Requires Configure to have run, since fileWriterFilter is only set there; the stored
			// name is updated before the sink receives the new name.
			this.SetOutputFilename(filename);
			int hr = fileWriterFilter.SetFileName(filename, null);
			DsError.ThrowExceptionForHR(hr);
		}
		
		public override string GetFileExtension()
		{
			return ".wma";
		}
		
		public override string GetName()
		{
			return "Windows media audio (.wma)";
		}
		
		public override bool HasAudio()
		{
			return true;
		}
		
		public override bool HasVideo()
		{
			return false;
		}
		
		protected virtual void ConfigureAsfWriter(IBaseFilter asfWriterFilter)
		{
			if (wm9AudioCodec == null)
				throw new CaptureException("Unable to find the Windows Media Audio 9 codec.");
			WindowsMediaLib.IConfigAsfWriter iConfigAsfWriter = asfWriterFilter as WindowsMediaLib.IConfigAsfWriter;
			WindowsMediaFormatWM9FormatsProvider formatProvider = new WindowsMediaFormatWM9FormatsProvider();
			
			// Looks up the index of the codec format that matches the configured bitrate, sampling
			// rate and channel count; the profile uses this index together with the codec
			// identifier.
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
			// The profile declares no video stream, so only audio is written.
			builder.HasVideoStream(false);

			WindowsMediaLib.IWMProfile prof = builder.Build();
			// A null profile from Build, or a COMException while the profile is applied, both
			// surface as a CaptureException.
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
