using System.IO;

namespace Fenletor.CalvaZa.Core.Log
{
    /// <summary>
    /// Keeps where the synchronization points of the current recording are logged: a file in its
    /// temporary folder.
    /// </summary>
    public class syncPointLogger
    {
        private static string syncPointLogFile;

        public static void setSyncPointLogFile(string folder)
        {
            syncPointLogFile = Path.Combine(folder, "syncpoints.log");
        }
    }
}
