namespace Fenletor.Media.Edition
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Fenletor;
    using System.IO;
    using System.Text;
    using System.Reflection;
    using System.Threading.Tasks;

    /// <summary>
    /// Each item is cut with MP4Box -splitx, and the resulting pieces are then joined with -cat
    /// into the output file.
    /// </summary>
    public class MP4Joiner : IMediasJoiner
    {
        #region IMediasJoiner Members

        public void Join(List<JoinItem> items, String output)
        {
            // Inputs must all exist and the output must not exist. An MP4Box that does not start or
            // exits with an error is traced and thrown as well.
            items.ForEach((JoinItem p) =>
            {
                if (!File.Exists(p.Filename))
                {
                    throw new FileNotFoundException("The given file to join does not exist.", p.Filename);
                }
            });

            if (File.Exists(output))
            {
                throw new Fenletor.IO.FileAlreadyExists("The given output file (" + output + ") already exists.");
            }

            try
            {
                // MP4Box runs with the folder of the assembly calling Join as its working
                // directory.
                Assembly assemb = Assembly.GetCallingAssembly();
                
                string sPath = new Uri(assemb.CodeBase).LocalPath;

                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = "MP4Box.exe";
                psi.WorkingDirectory = Path.GetDirectoryName(sPath);
                psi.CreateNoWindow = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                psi.ErrorDialog = false;

                string directory = String.Empty;
                string extension = String.Empty;
                List<String> filesInDir = new List<String>();

                foreach (JoinItem item in items)
                {
                    // The directory is taken up to the last backslash. MP4Box writes the item's piece
                    // there, with the item's extension: the files there before the split are noted.
                    int lastIndex = item.Filename.LastIndexOf(@"\");
                    extension = Path.GetExtension(item.Filename);
                    directory = item.Filename.Substring(0, lastIndex);
                    DirectoryInfo dir = new DirectoryInfo(directory);
                    Dictionary<String, DateTime> before = new Dictionary<String, DateTime>();
                    foreach (FileInfo fi in dir.GetFiles("*" + extension))
                    {
                        before[fi.FullName] = fi.LastWriteTimeUtc;
                    }
                    // Times are in milliseconds and are cut to whole seconds. For example,
                    // Starttime 65500 with Duration 30000 gives -splitx 65:95.
                    psi.Arguments = String.Format(@"-splitx {0}:{1} ""{2}"" ",
                        item.Starttime / 1000, (item.Starttime + item.Duration) / 1000, item.Filename);

                    using (Process proc = Process.Start(psi))
                    {
                        // Standard error is read alongside standard output, so that neither pipe
                        // fills and stalls MP4Box.
                        Task<String> errors = proc.StandardError.ReadToEndAsync();
                        Trace.WriteLine(proc.StandardOutput.ReadToEnd());
                        proc.WaitForExit();
                        if (proc.ExitCode != 0)
                        {
                            throw new IOException("MP4Box exited with code " + proc.ExitCode + ": " + errors.Result);
                        }
                    }

                    FileInfo[] fis = dir.GetFiles("*" + extension);
                    foreach (FileInfo fi in fis)
                    {
                        // A file with at least two underscores in its name that the split added or
                        // rewrote is the item's piece. The pieces are joined in the items' order.
                        if(fi.Name.IndexOf("_") != fi.Name.LastIndexOf("_")
                            && (!before.ContainsKey(fi.FullName) || before[fi.FullName] != fi.LastWriteTimeUtc))
                        {
                           filesInDir.Add(fi.FullName);
                        }
                    }
                }

                // With no pieces found, no output is written and no error is raised.
                if (filesInDir.Count > 0)
                {
                    StringBuilder sbArguments = new StringBuilder();
                    // The first piece is the base and each later one is appended with -cat, as in
                    // "a" -cat "b" -out "x".
                    sbArguments.Append(" \"" + filesInDir[0] + "\" ");
                    for (int i = 1; i < filesInDir.Count; i++)
                    {
                        sbArguments.AppendFormat(@" -cat ""{0}"" ", filesInDir[i]);
                    }
                    sbArguments.AppendFormat(@" -out ""{0}"" ", output);
                    psi.Arguments = sbArguments.ToString();

                    using (Process proc = Process.Start(psi))
                    {
                        // Standard error is read alongside standard output, so that neither pipe
                        // fills and stalls MP4Box.
                        Task<String> errors = proc.StandardError.ReadToEndAsync();
                        Trace.WriteLine(proc.StandardOutput.ReadToEnd());
                        proc.WaitForExit();
                        if (proc.ExitCode != 0)
                        {
                            throw new IOException("MP4Box exited with code " + proc.ExitCode + ": " + errors.Result);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                throw;
            }
        }

        public bool Compare(List<string> files)
        {
            return true;
        }

        #endregion
    }
}
