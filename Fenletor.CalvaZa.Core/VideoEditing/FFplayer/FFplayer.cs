using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Fenletor.CalvaZa.Core.Utils.Registry;

namespace Fenletor.CalvaZa.Core.VideoEditing.FFplayer
{
	class FFPlayer
	{
		#region Variables

		public Process ffmpegProcess;
		private static StreamWriter backgroundProcessStreamWriter;

		#endregion

		#region Private methods

		/// <summary>
		/// Waits 3.5 s, then starts the process with redirected stdin so StopFFPlayer can write to
		/// it. The process is kept for StopFFPlayer, which releases it.
		/// </summary>
		private void ExecuteBackground(String exePath, String parameters)
		{
			Process process = new Process();
			Thread.Sleep(3500);
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.FileName = exePath;
			process.StartInfo.Arguments = parameters;
			process.StartInfo.RedirectStandardInput = true;
			process.Start();

			ffmpegProcess = process;
			backgroundProcessStreamWriter = process.StandardInput;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// The player, ffplay.exe, is found where ffmpeg.exe is; FileNotFoundException when it is
		/// not there.
		/// </summary>
		public void OpenFFPlayer(string inputFile)
		{
			String ffplayPath = "";
			if (!RegistryUtil.SearchApplication("ffplay.exe", ref ffplayPath))
			{
				Trace.WriteLine("## FFPlayer=>OpenFFPlayer, ffplay.exe not found", "ERROR");
				throw new FileNotFoundException("FFplay was not found");
			}
			// Starting player
			Thread ffplayer = new Thread(() => ExecuteBackground(ffplayPath, @" """ + inputFile + @""" -bug autodetect -bug trunc"));

			ffplayer.Start();
		}

		/// <summary>
		/// Needs OpenFFPlayer's thread to have started the process already; until then both fields
		/// are null.
		/// </summary>
		public void StopFFPlayer()
		{
			backgroundProcessStreamWriter.Write("q");
			backgroundProcessStreamWriter.Close();
			backgroundProcessStreamWriter.Dispose();
			ffmpegProcess.CloseMainWindow();
			ffmpegProcess.Close();
		}
		#endregion
	}
}
