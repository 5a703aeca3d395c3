/*
 * Handles an error reported while recording. If imported media has no end time yet, it stops the
 * player and records the current time as the end. It then stops the recording and shows the
 * message in the error dialog. The synchronizer and settings come from the constructor and are
 * read on each error.
 */
using System;
using System.Diagnostics;
using Fenletor.CalvaZa.Core.Capture;

namespace Fenletor.CalvaZa.Core.VideoEditing.FFmpegErrorCapture
{
	class FFmpegCaptureError
	{
		#region Variables

		private Synchronizer synchronization;
		private SynchronizationSettings synchronizationSettings;
		#endregion

		public delegate void ShowRollBackEvent(bool s);

		public event ShowRollBackEvent setRollBackEvent;


		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="synchronizer">Synchronizer</param>
		/// <param name="settings">Synchronization settings</param>
		public FFmpegCaptureError(Synchronizer synchronizer, SynchronizationSettings settings)
		{
			this.synchronization = synchronizer;
			this.synchronizationSettings = settings;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Errors while recording
		/// </summary>
		/// <param name="ex">Error message</param>
		public void errorWhileRecording(object ex)
		{
			Trace.WriteLine("#in# FFmpegCaptureError=>errorWhileRecording", "INFO");

			// The as operator yields null when ex is not a string, so the logged and shown message
			// is then null.
			String errorMessage = ex as string;

			Trace.WriteLine("## FFmpegCaptureError=>errorWhileRecording ERROR=" + errorMessage, "INFO");


			// If media ended
			if (synchronizationSettings.ImportMedia && TimeSpan.Zero == synchronization.TimeMediaEnded)
			{
				TimecoderAddIn.GetInstance().PlayerWindow.Stop();
				synchronization.TimeMediaEnded = DateTime.Now.TimeOfDay;
			}

			// Recording is stopped before the dialog appears, because ShowErrorMessage blocks
			// until the user closes it.
			TimecoderAddIn.GetInstance().StopRecording(true);

			Errors.ShowErrorMessage(errorMessage);

			Trace.WriteLine("#out# FFmpegCaptureError=>errorWhileRecording", "INFO");
		}
		#endregion
	}
}
