/*
 * Produces the final media for a recording. ffmpeg cuts the source into parts following the
 * IntervalManager's intervals and start. The parts are then joined into one file: by plain byte
 * concatenation for .mp3 sources, or by ffmpeg otherwise. GenerateFinalMedia drives the whole
 * path, keeping the shared FFmpeg instance in a field for its helpers. When SaveProgressDlg is
 * set, it is attached as an observer of ffmpeg, and its step is advanced before split and merge.
 * Its cancel event aborts ffmpeg for the duration of the call. The observer and the handler are
 * removed at the end.
 */
using System;
using System.IO;
using System.Diagnostics;
using Fenletor.CalvaZa.Core.Utils.File;
using System.Collections.Generic;
using Fenletor.CalvaZa.Core.View;

namespace Fenletor.CalvaZa.Core.VideoEditing
{
	/// <summary>
	/// MediaManager
	/// </summary>
	public class MediaManager
	{
		/// <summary>
		/// Set by GenerateFinalMedia. SplitMedia, MergeMedias and the cancel handler read it, so
		/// they rely on that call having run.
		/// </summary>
		private FFmpeg ffmpeg;
		public SaveProgressDialog SaveProgressDlg { get; set; }
		/// <summary>
		/// Path of the joined file, or null when the merge step threw.
		/// </summary>
		public string MediaFinalName { get; set; }

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public MediaManager()
		{
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Splits sourceMedia by the intervals into parts under partsFolder, then joins them
		/// into "&lt;name&gt;-final&lt;ext&gt;" beside the source. Each stage's errors are only
		/// logged, so this returns normally even when no final file was produced; MediaFinalName
		/// is then null. The progress dialog is optional.
		/// </summary>
		public void GenerateFinalMedia(string sourceMedia, string partsFolder, IntervalManager intervalManager)
		{
			Trace.WriteLine("#in# MediaManager=>GenerateFinalMedia", "INFO");
			if (SaveProgressDlg != null) Trace.WriteLine("## MediaManager=>GenerateFinalMedia Save progress' step : " + SaveProgressDlg.CurrentStep, "INFO");

			ffmpeg = FFmpeg.GetInstance();
			// Registers the dialog as an observer of ffmpeg so progress updates reach it.
			if (SaveProgressDlg != null) ffmpeg.Attach(SaveProgressDlg);

			// The split parts go into partsFolder. Creating it again does
			// nothing if it already exists.
			Directory.CreateDirectory(partsFolder);

			if (SaveProgressDlg != null)
			{
				SaveProgressDlg.CurrentStep = SaveProgressDialog.Step.MediaManagement_SplitMedia;
				Trace.WriteLine("## MediaManager=>GenerateFinalMedia Save progress' step : " + SaveProgressDlg.CurrentStep, "INFO");

				SaveProgressDlg.CancelProgress += new SaveProgressDialog.CancelEventHandler(SaveProgressDlg_CancelProgress);
			}

			try
			{
				// Any ffmpeg process still running is ended first; a failure here is only logged,
				// and splitting goes ahead.
				FFmpeg.GetInstance().killAllffmpegProcesses();
			}
			catch (Exception e)
			{
				Trace.WriteLine("## MediaManager=>GenerateFinalMedia KILL FFMPEG BEFORE SPLITS ERROR " + e.Message, "ERROR");
			}
			List<string> lst = null;
			try
			{
				// If splitting throws, lst stays null, so lst.ToArray() in the merge step throws
				// as well and MediaFinalName becomes null.
				lst = SplitMedia(sourceMedia, partsFolder, intervalManager);
			}
			catch (Exception e)
			{
				Trace.WriteLine("## MediaManager=>GenerateFinalMedia ERROR IN SPLITS : " + e.Message, "ERROR");
			}


			if (SaveProgressDlg != null)
			{
				SaveProgressDlg.CurrentStep = SaveProgressDialog.Step.MediaManagement_MergeMedia;
				Trace.WriteLine("## MediaManager=>GenerateFinalMedia Save progress' step : " + SaveProgressDlg.CurrentStep, "INFO");
			}

			// For C:\rec\talk.mp4 this gives C:\rec\talk-final.mp4; the backslash is added because
			// GetDirectoryName returns no trailing separator.
			MediaFinalName = Path.GetDirectoryName(sourceMedia) + "\\"
				+ Path.GetFileNameWithoutExtension(sourceMedia) + "-final" + Path.GetExtension(sourceMedia);

			Trace.WriteLine("## MediaManager=>GenerateFinalMedia, Final path : " + MediaFinalName, "INFO");

			try
			{
				FFmpeg.GetInstance().killAllffmpegProcesses();
			}
			catch (Exception e)
			{
				Trace.WriteLine("## MediaManager=>GenerateFinalMedia KILL FFMPEG BEFORE MERGE ERROR " + e.Message, "ERROR");
			}


			try
			{
				// The test lowercases the path first, so ".MP3" also takes the byte-concatenation
				// path.
				if (sourceMedia.ToLower().EndsWith(".mp3"))//case remix = mp3, pre-remix	= WAV then mp3
				{
					MergeMp3(lst.ToArray(), MediaFinalName);
				}
				else
				{
					MergeMedias(lst.ToArray(), MediaFinalName);
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("## MediaManager=>GenerateFinalMedia ERROR IN MERGE : " + e.Message, "ERROR");
				MediaFinalName = null;
			}

			if (SaveProgressDlg != null)
			{
				// A new delegate for the same target and method compares equal, so this removes
				// the handler added before the split.
				SaveProgressDlg.CancelProgress -= new SaveProgressDialog.CancelEventHandler(SaveProgressDlg_CancelProgress);
				Trace.WriteLine("## MediaManager=>GenerateFinalMedia detach ffmpeg from ", "INFO");
				ffmpeg.Detach(SaveProgressDlg);
			}
			Trace.WriteLine("#out# MediaManager=>GenerateFinalMedia", "INFO");
		}

		private List<string> SplitMedia(string sourceMedia, string destinationFolder, IntervalManager intervalManager)
		{
			Trace.WriteLine("#in# MediaManager=>SplitMedia ", "INFO");
			return ffmpeg.SplitMedias(sourceMedia, destinationFolder, intervalManager.Intervals, intervalManager.Start);
		}

		private void MergeMedias(string[] mediasToMerge, string mergedMediaPath)
		{
			Trace.WriteLine("#in# MediaManager=>MergeMedias ", "INFO");
			// With no parts, ffmpeg is not called and no file is written, though MediaFinalName
			// still holds the path.
			if (mediasToMerge.Length > 0)
			{
				ffmpeg.MergeMedias(mediasToMerge, mergedMediaPath);
			}
			Trace.WriteLine("#out# MediaManager=>MergeMedias ", "INFO");
		}

		public void MergeMp3(string[] mediasToMerge, string outputFile)
		{
			Trace.WriteLine("#in# MediaManager=>MergeMp3", "INFO");
			// File.Create truncates any existing output, and the inputs are appended whole in
			// array order.
			using (Stream output = File.Create(outputFile))//CREATE
			{
				// Copies in 4096-byte chunks; a Read may return fewer bytes, so only bytesRead are
				// written each time.
				int bufSize = 0x1000;
				foreach (string inputFile in mediasToMerge)
				{
					Trace.WriteLine("#MERGE# file=" + inputFile, "INFO");
					using (Stream input = File.OpenRead(inputFile))
					{
						byte[] buf = new byte[bufSize];
						int bytesRead;
						while ((bytesRead = input.Read(buf, 0, buf.Length)) > 0)
						{
							output.Write(buf, 0, bytesRead);
						}
					}
				}
			}
			Trace.WriteLine("#out# MediaManager=>MergeMp3", "INFO");
		}

		private void SaveProgressDlg_CancelProgress()
		{
			Trace.WriteLine("#in# MediaManager=>SaveProgressDlg_CancelProgress", "INFO");
			// Subscribed only while GenerateFinalMedia runs, this asks the shared ffmpeg instance
			// to abort.
			ffmpeg.Abort();
			Trace.WriteLine("#out# MediaManager=>SaveProgressDlg_CancelProgress", "INFO");
		}
		#endregion
	}
}
