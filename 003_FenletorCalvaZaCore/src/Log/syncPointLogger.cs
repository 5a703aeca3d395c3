using System.IO;

namespace Fenletor.CalvaZa.Core.Log
{
    /// <summary>
    /// Keeps the log file of the synchronization points of the current recording, in its
    /// temporary folder.
    /// </summary>
    public class syncPointLogger
    {
        private static string syncPointLogFile;

        /// <summary>
        /// Starts a new, empty log file in the given folder.
        /// </summary>
        public static void setSyncPointLogFile(string folder)
        {
            syncPointLogFile = Path.Combine(folder, "syncpoints.log");
            System.IO.File.WriteAllText(syncPointLogFile, string.Empty);
        }
    }
}
