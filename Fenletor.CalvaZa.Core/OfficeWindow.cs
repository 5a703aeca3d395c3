/*
 * Wraps a raw window handle in an IWin32Window, returning it unchanged from Handle for WinForms
 * calls that take an owner window.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core
{
    public class OfficeWindow : IWin32Window
    {
        private IntPtr _hwnd;
        public OfficeWindow(IntPtr handle)
        {
            _hwnd = handle;
        }
        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }
}
