using System;
using System.Drawing;
using System.IO;
using Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Captures of windows and screens, and archives of folders.
    /// </summary>
    public static class Tools
    {
        public static Image GetWindowImage(int hwnd)
        {
            throw new NotImplementedException();
        }

        public static Image GetWindowImageOffice2016(int hwnd, SlideShowWindow window, System.Windows.Forms.Screen screen)
        {
            throw new NotImplementedException();
        }

        public static System.Windows.Forms.Screen getDisplayScreen()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Archives every file of the folder and of its subfolders into zipPath, replacing it;
        /// entry names are relative to the folder.
        /// </summary>
        public static void CompressDirectory(DirectoryInfo directory, string zipPath)
        {
            using (SelveLix.Zip.ZipFile zip = new SelveLix.Zip.ZipFile(zipPath))
            {
                foreach (FileInfo file in directory.GetFiles("*", SearchOption.AllDirectories))
                {
                    zip.Add(file.FullName, file.FullName.Substring(directory.FullName.TrimEnd(Path.DirectorySeparatorChar).Length + 1).Replace('\\', '/'));
                }
            }
        }
    }
}
