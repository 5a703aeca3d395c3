// Stand-in for ffmpeg.exe, the encoder the add-in ships in its installation folder: hands its
// arguments on to the system's ffmpeg. Windows' ffmpeg takes '\' in paths, so each argument, and
// the file list of a concat input, has its '\' turned into '/'. Exits with ffmpeg's exit code;
// ffmpeg's standard input, output and error are this program's.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace FFmpeg
{
    static class Program
    {
        static int Main(string[] args)
        {
            string[] arguments = args.Select(a => a.Replace('\\', '/')).ToArray();
            int concat = Array.IndexOf(arguments, "concat");
            int input = Array.IndexOf(arguments, "-i", Math.Max(concat, 0));
            if (concat > 0 && arguments[concat - 1] == "-f" && input > 0 && input + 1 < arguments.Length)
                File.WriteAllText(arguments[input + 1], File.ReadAllText(arguments[input + 1]).Replace('\\', '/'));

            ProcessStartInfo start = new ProcessStartInfo("ffmpeg", string.Join(" ", arguments.Select(Quote)));
            start.UseShellExecute = false;
            using (Process ffmpeg = Process.Start(start))
            {
                ffmpeg.WaitForExit();
                return ffmpeg.ExitCode;
            }
        }

        /// <summary>Quotes an argument for the command line, as the C runtime splits it.</summary>
        static string Quote(string argument)
        {
            if (argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
                return argument;
            return "\"" + argument.Replace("\"", "\\\"") + "\"";
        }
    }
}
