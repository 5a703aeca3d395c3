using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Fenletor.CalvaZa.Core.Utils.File;

namespace Fenletor.CalvaZa.Core.VideoEditing.FFplayer
{
	class FFPlayer
	{
		#region Constants

		private const bool DEBUG = true;

		#endregion

		#region Variables

		public Process ffmpegProcess;
		private static StreamWriter backgroundProcessStreamWriter;

		#endregion

		#region Private methods

		/// <summary>
		/// Waits 3.5 s, then starts the process with redirected stdin so StopFFPlayer can write to
		/// it.
		/// </summary>
		private void ExecuteBackground(String exePath, String parameters)
		{
			using (Process process = new Process())
			{
				Thread.Sleep(3500);
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.FileName = exePath;
				process.StartInfo.Arguments = parameters;
				process.StartInfo.RedirectStandardInput = true;
				process.Start();

				ffmpegProcess = process;
				backgroundProcessStreamWriter = process.StandardInput;
			}
		}
		#endregion

		#region Public methods
		public void OpenFFPlayer(string inputFile)
		{
			// Starting player
			Thread ffplayer = new Thread(() => ExecuteBackground(DEBUG ? @"C:\Users\jdoe\Desktop\test\ffplay.exe" : Path.Combine(DirectoryTools.GetInstallationPath(), @"ffplay.exe"), @" """ + inputFile + @""" -bug autodetect -bug trunc"));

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
			ffmpegProcess.Close();
			ffmpegProcess.CloseMainWindow();
		}
		#endregion
	}
}
