using System;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Window operations on window handles, for the windows of this process (WinForms knows no
    /// other); a handle of another process is left alone and gives false.
    /// </summary>
    public static class Win32Adapter
    {
        /// <summary>
        /// Paints at once what is waiting to be painted in the window.
        /// </summary>
        public static bool UpdateWindow(IntPtr hwnd)
        {
            Control window = Control.FromHandle(hwnd);
            if (window == null)
                return false;
            window.Update();
            return true;
        }

        /// <summary>
        /// Gives the keyboard focus back to the window, e.g. the slide show after a capture.
        /// </summary>
        public static bool SetActiveWindow(IntPtr hwnd)
        {
            Form window = Control.FromHandle(hwnd) as Form;
            if (window == null)
                return false;
            window.Activate();
            return true;
        }
    }
}
