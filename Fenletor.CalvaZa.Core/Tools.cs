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
        /// <summary>
        /// The image of the window as it paints itself, whatever covers it: its client area. A
        /// window of another process is taken from the screen it is on.
        /// </summary>
        public static Image GetWindowImage(int hwnd)
        {
            System.Windows.Forms.Control window = System.Windows.Forms.Control.FromHandle(new IntPtr(hwnd));
            if (window == null)
                return GetScreenImage(System.Windows.Forms.Screen.FromHandle(new IntPtr(hwnd)).Bounds);

            Bitmap image = new Bitmap(window.ClientSize.Width, window.ClientSize.Height);
            window.DrawToBitmap(image, new Rectangle(Point.Empty, window.ClientSize));
            return image;
        }

        /// <summary>
        /// PowerPoint 2016 draws its slide show where a window image stays black: the slide show
        /// fills the screen, so the screen is taken (the add-in's windows hidden by the caller).
        /// </summary>
        public static Image GetWindowImageOffice2016(int hwnd, SlideShowWindow window, System.Windows.Forms.Screen screen)
        {
            return GetScreenImage(screen.Bounds);
        }

        /// <summary>
        /// The screen the slide show runs on, else the primary screen.
        /// </summary>
        public static System.Windows.Forms.Screen getDisplayScreen()
        {
            SlideShowWindows windows = TimecoderAddIn.GetInstance().currentPowerpointApplication.SlideShowWindows;
            if (windows.Count > 0)
                return System.Windows.Forms.Screen.FromHandle(new IntPtr(windows[1].HWND));
            return System.Windows.Forms.Screen.PrimaryScreen;
        }

        private static Image GetScreenImage(Rectangle bounds)
        {
            Bitmap image = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics graphics = Graphics.FromImage(image))
                graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            return image;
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
