using System;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4
{
	/// <summary>
	/// Recorder for H.264 video and AAC audio in an MPEG-4 file (.mp4), with the nanocosmos
	/// encoders and MP4 muxer (NanocosmosFilters).
	/// </summary>
	public class Mp4DirectShowOutputFormat : AacDirectShowOutputFormat
	{
		private bool disposed = false;

		protected IBaseFilter h264EncoderFilter;

		protected override void Dispose(bool disposing)
		{
			if (!disposed) {
				try {
					if (h264EncoderFilter != null)
						Marshal.ReleaseComObject(h264EncoderFilter);
					h264EncoderFilter = null;
					disposed = true;
				} finally {
					base.Dispose(disposing);
				}
			}
		}

		/// <summary>
		/// The base call creates the MP4 muxer and renders the audio. The video capture pin then
		/// goes through the frame resizer (to the output frame size) and the color converter to
		/// the H.264 encoder, and the encoder into the same muxer.
		/// </summary>
		public override void Configure(ICaptureGraphBuilder2 captureGraphBuilder, IBaseFilter videoSource, IBaseFilter audioSource)
		{
			base.Configure(captureGraphBuilder, videoSource, audioSource);
			if (!videoConfigured)
				return;

			IGraphBuilder graph;
			int hr = captureGraphBuilder.GetFiltergraph(out graph);
			DsError.ThrowExceptionForHR(hr);
			try {
				h264EncoderFilter = CreateFilter(NanocosmosFilters.H264EncoderGuid, "nanocosmos H.264 encoder");
				hr = graph.AddFilter(h264EncoderFilter, "H264 Encoder");
				DsError.ThrowExceptionForHR(hr);
				ConfigureH264Encoder();

				AddFrameResizer(graph);
				IPin capturePin;
				hr = captureGraphBuilder.FindPin(videoSource, PinDirection.Output, PinCategory.Capture, MediaType.Video, true, 0, out capturePin);
				DsError.ThrowExceptionForHR(hr);
				IPin encoderInputPin = GetInputPin(h264EncoderFilter);
				ConnectFrameResizer(ref graph, capturePin, encoderInputPin, frameSize);
				Marshal.ReleaseComObject(capturePin);
				Marshal.ReleaseComObject(encoderInputPin);

				// Null category and type: the encoder's output is rendered into the muxer.
				hr = captureGraphBuilder.RenderStream(null, null, h264EncoderFilter, null, muxFilter);
				DsError.ThrowExceptionForHR(hr);
			} finally {
				Marshal.ReleaseComObject(graph);
			}
		}

		/// <summary>
		/// Sets the encoder's bitrate; videoBitrate is in kbit/s, as the encoder takes it.
		/// </summary>
		protected void ConfigureH264Encoder()
		{
			INanocosmosCodecOpts2 codecOpts = h264EncoderFilter as INanocosmosCodecOpts2;
			int version;
			codecOpts.GetCodecOpts2Version(out version);
			MPDX4_RateControl rateControl = new MPDX4_RateControl();
			rateControl.bitrate_kb = videoBitrate;
			codecOpts.SetRateControl(ref rateControl, (MPDX4_BaseCodecOpts_Version) version);
		}

		public override string GetFileExtension()
		{
			return ".mp4";
		}

		public override string GetName()
		{
			return "MPEG-4 video (.mp4)";
		}

		public override bool HasAudio()
		{
			return true;
		}

		public override bool HasVideo()
		{
			return true;
		}
	}
}
