using System;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4
{
	/// <summary>
	/// Recorder for AAC audio in an MPEG-4 file (.m4a), with the nanocosmos AAC encoder and MP4
	/// muxer (NanocosmosFilters).
	/// </summary>
	public class AacDirectShowOutputFormat : DirectShowOutputFormat
	{
		private bool disposed = false;

		protected IBaseFilter muxFilter;
		protected IFileSinkFilter fileWriterFilter;
		protected IBaseFilter aacEncoderFilter;

		protected override void Dispose(bool disposing)
		{
			if (!disposed) {
				try {
					if (muxFilter != null)
						Marshal.ReleaseComObject(muxFilter);
					muxFilter = null;
					if (fileWriterFilter != null)
						Marshal.ReleaseComObject(fileWriterFilter);
					fileWriterFilter = null;
					if (aacEncoderFilter != null)
						Marshal.ReleaseComObject(aacEncoderFilter);
					aacEncoderFilter = null;
					disposed = true;
				} finally {
					base.Dispose(disposing);
				}
			}
		}

		/// <summary>
		/// Nothing to build up front: the filters are created in Configure.
		/// </summary>
		public override void Create(ICaptureGraphBuilder2 captureGraphBuilder)
		{
		}

		/// <summary>
		/// Creates the MP4 muxer with its file writer (it muxes by the file extension), then
		/// renders the audio capture through the AAC encoder into it.
		/// </summary>
		public override void Configure(ICaptureGraphBuilder2 captureGraphBuilder, IBaseFilter videoSource, IBaseFilter audioSource)
		{
			int hr = captureGraphBuilder.SetOutputFileName(NanocosmosFilters.MP4MuxerGuid, this.outputFilename, out muxFilter, out fileWriterFilter);
			if (hr == DirectShowCapture.REGDB_E_CLASSNOTREG)
				throw new MustBeInstalledException("nanocosmos MP4 muxer");
			DsError.ThrowExceptionForHR(hr);

			if (audioConfigured) {
				IGraphBuilder graph;
				captureGraphBuilder.GetFiltergraph(out graph);
				aacEncoderFilter = CreateFilter(NanocosmosFilters.AACEncoderGuid, "nanocosmos AAC encoder");
				hr = graph.AddFilter(aacEncoderFilter, "AAC Encoder");
				Marshal.ReleaseComObject(graph);
				DsError.ThrowExceptionForHR(hr);
				ConfigureAacEncoder();

				Guid cat = PinCategory.Capture;
				Guid type = MediaType.Audio;
				hr = captureGraphBuilder.RenderStream(cat, type, audioSource, aacEncoderFilter, muxFilter);
				DsError.ThrowExceptionForHR(hr);
			}
		}

		/// <summary>
		/// Only valid after Configure has created fileWriterFilter.
		/// </summary>
		public override void ChangeOutputFilename(string filename)
		{
			this.SetOutputFilename(filename);
			int hr = fileWriterFilter.SetFileName(filename, null);
			DsError.ThrowExceptionForHR(hr);
		}

		public override string GetFileExtension()
		{
			return ".m4a";
		}

		public override string GetName()
		{
			return "MPEG-4 AAC audio (.m4a)";
		}

		public override bool HasAudio()
		{
			return true;
		}

		public override bool HasVideo()
		{
			return false;
		}

		/// <summary>
		/// Creates a filter by its class ID; a class that is not registered means the filter is not
		/// installed.
		/// </summary>
		protected static IBaseFilter CreateFilter(Guid clsid, string filterName)
		{
			return DirectShowCapture.Create(() => Activator.CreateInstance(Type.GetTypeFromCLSID(clsid)), filterName) as IBaseFilter;
		}

		/// <summary>
		/// Starts from the encoder's own defaults and sets the bitrate (kbit/s), the sampling rate
		/// and the channels to the nearest the encoder offers.
		/// </summary>
		protected void ConfigureAacEncoder()
		{
			INanocosmosCodecOpts codecOpts = aacEncoderFilter as INanocosmosCodecOpts;
			MPDX4_BaseCodecOpts_Version version;
			codecOpts.GetCodecOptsVersion(out version);

			IntPtr options = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MPDX4_AacEncoderParams)));
			try {
				codecOpts.InitCodecOptions(options, version);
				MPDX4_AacEncoderParams aac = (MPDX4_AacEncoderParams) Marshal.PtrToStructure(options, typeof(MPDX4_AacEncoderParams));
				aac.bitrate_mode = NearestRate<MPDX4_AAC_BitRate>(audioBitrate);
				aac.samplingrate_mode = NearestRate<MPDX4_AAC_SamplingRate>(samplingRate);
				aac.stereo_mode = (channels == 1) ? MPDX4_AAC_StereoMode.MPDX4_AAC_CH_MONO : MPDX4_AAC_StereoMode.MPDX4_AAC_CH_STEREO_JOINT;
				Marshal.StructureToPtr(aac, options, false);
				codecOpts.CheckCodecOptions(options, version);
				codecOpts.SetCodecOptions(options, version);
			} finally {
				Marshal.FreeHGlobal(options);
			}
		}

		/// <summary>
		/// Returns the member of a nanocosmos rate enumeration whose name ends with the rate nearest
		/// to the one given, e.g. MPDX4_AAC_BRATE_128 for 130 (kbit/s), MPDX4_AAC_SRATE_44100 for
		/// 44000 (Hz). Between two equally near rates the one listed first wins.
		/// </summary>
		public static T NearestRate<T>(int rate) where T : struct, Enum
		{
			T nearest = default(T);
			long nearestGap = long.MaxValue;
			foreach (string name in Enum.GetNames(typeof(T)))
			{
				long gap = Math.Abs(long.Parse(name.Substring(name.LastIndexOf('_') + 1)) - rate);
				if (gap < nearestGap) {
					nearestGap = gap;
					nearest = (T) Enum.Parse(typeof(T), name);
				}
			}
			return nearest;
		}
	}
}
