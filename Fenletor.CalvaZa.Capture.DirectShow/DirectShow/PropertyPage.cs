using System;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// The property pages of a filter (its driver's settings dialog), shown in the system's modal
    /// property frame.
    /// </summary>
    public class PropertyPage : IDisposable
    {
        private string name;
        private ISpecifyPropertyPages specifyPropertyPages;

        public PropertyPage(string name, ISpecifyPropertyPages specifyPropertyPages)
        {
            this.name = name;
            this.specifyPropertyPages = specifyPropertyPages;
        }

        /// <summary>
        /// Shows the pages in a modal frame titled with the page name and owned by the window; it
        /// returns when the user closes the frame.
        /// </summary>
        public void Show(IntPtr owner)
        {
            DsCAUUID pages;
            int hr = this.specifyPropertyPages.GetPages(out pages);
            DsError.ThrowExceptionForHR(hr);
            object filter = this.specifyPropertyPages;
            try
            {
                hr = OleCreatePropertyFrame(owner, 0, 0, this.name, 1, ref filter, pages.cElems, pages.pElems, 0, 0, IntPtr.Zero);
                DsError.ThrowExceptionForHR(hr);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pages.pElems);
            }
        }

        /// <summary>
        /// The filter belongs to the device that asked for its page and is released there.
        /// </summary>
        public void Dispose()
        {
            this.specifyPropertyPages = null;
        }

        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y, string lpszCaption, int cObjects,
            [MarshalAs(UnmanagedType.Interface)] ref object ppUnk, int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved);
    }
}
