/*
 * Trace listener that writes to a file in the user data folder, putting the current time before
 * each message and the category in brackets. A listener built with a file name first cuts the
 * existing log down to lines dated at most seven days ago. It does this by copying those lines to
 * a temporary file that then replaces the log. Exceptions passed to WriteLine(object) are written
 * as indented Message, Source and StackTrace lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using Fenletor.CalvaZa.Core.Utils.File;
using System.Text.RegularExpressions;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Event logger.
    /// </summary>
    public class TimecoderTextWriterTraceListener : TextWriterTraceListener
	{

		public TimecoderTextWriterTraceListener()
                {
                }
		public TimecoderTextWriterTraceListener(string file)
			: base(System.IO.Path.Combine(DirectoryTools.GetUserDataPath(), file))
		{
			filepath = System.IO.Path.Combine(DirectoryTools.GetUserDataPath(), file);
			// rotating is static, so all instances share it, and it is true only while Rotate
			// runs.
			if (!rotating)
			{
				rotating = true;
				Rotate(7);
				rotating = false;
			}
		}
                private string filepath;

		private static bool rotating;

		private void Rotate(int day)
		{
			FileInfo fiCurrent = new FileInfo(filepath);
			// With no log file yet, there is nothing to trim.
			if (!fiCurrent.Exists)
			{
				return;
			}
			DirectoryInfo root = fiCurrent.Directory;
			// Create the tmp file
			string fileName = Path.Combine(root.FullName, Path.GetRandomFileName());
			FileInfo fiTemp = new FileInfo(fileName);
			// Merge the file
			using (StreamWriter sw = new StreamWriter(new FileStream(fileName, FileMode.CreateNew)))
			{
				// The temporary file is in the same folder and is opened with CreateNew, so that
				// call throws if a file with that name already exists.
				using (StreamReader sr = new StreamReader(new FileStream(fiCurrent.FullName, FileMode.Open)))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						// Reads the first yyyy-MM-dd in the line, which is the stamp
						// GetCurrentDateTime writes at the start of each message.
						Match match = Regex.Match(line, @"(?<year>[0-9]{4})-(?<month>[0-9]{2})-(?<day>[0-9]{2})");
						// Lines with no such date are not copied, so they are lost on rotation.
						if (match.Success)
						{
							DateTime dateTime = new DateTime(Int32.Parse(match.Groups["year"].Value), Int32.Parse(match.Groups["month"].Value), Int32.Parse(match.Groups["day"].Value));

							TimeSpan tsDiff = DateTime.Now.Subtract(dateTime);
							// The date parses to midnight, so a line from 7 days ago gives Days 7
							// and is kept, while one from 8 days ago gives 8 and is dropped.
							if (tsDiff.Days <= day)
							{
								sw.WriteLine(line);
							}
						}
					}
				}
			}
			// Delete the source
			fiCurrent.Delete();
			// Move the file
			fiTemp.MoveTo(filepath);
		}

		public override void Write(string message)
		{
			base.Write(FormatMessage(message));
		}

		public override void WriteLine(string message)
		{
			// WriteLine("msg", "ERROR") becomes Write("[ERROR] msg\r\n"), which base.Write
			// receives as "yyyy-MM-dd HH:mm:ss [ERROR] msg" plus CRLF.
			Write(message + "\r\n");
		}

		public override void Write(string message, string category)
		{
			// The leading space means a timestamp here is followed by two spaces before the
			// bracket.
			Write(" [" + category + "] " + message);
		}

		public override void WriteLine(string message, string category)
		{
			WriteLine("[" + category + "] " + message);
		}

		public override void WriteLine(object o)
		{
			if (o is Exception)
			{
				WriteException(o as Exception);
				return;
			}
			base.WriteLine(o);
		}

		/// <summary>
		/// Write the exception message
		/// </summary>
		/// <param name="exception">the exception</param>
		private void WriteException(Exception exception)
		{
			// Write the exception
			IndentLevel = 1;
			// IndentLevel was set to 1 just above so WriteIndent pads the block, and it is reset
			// to 0 after so that later messages are not indented.
			base.WriteIndent();
			base.Write("Message: ");
			base.WriteLine(exception.Message);
			base.Write("Source: ");
			base.WriteLine(exception.Source);
			base.Write("StackTrace: ");
			base.WriteLine(exception.StackTrace);
			IndentLevel = 0;
		}

		/// <summary>
		/// Format the log message
		/// </summary>
		/// <param name="message">the original message</param>
		/// <returns>the formatted message</returns>
		private string FormatMessage(string message)
		{
			return GetCurrentDateTime() + message;
		}

		/// <summary>
		/// Get the current formatted date/time
		/// </summary>
		/// <returns>the current formatted date/time</returns>
		private string GetCurrentDateTime()
		{
			// The trailing space separates the stamp from the message text.
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ";
		}

	}
}
