using System;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Window operations on window handles.
    /// </summary>
    public static class Win32Adapter
    {
        public static bool UpdateWindow(IntPtr hwnd)
        {
            throw new NotImplementedException();
        }

        public static bool SetActiveWindow(IntPtr hwnd)
        {
            throw new NotImplementedException();
        }
    }
}
