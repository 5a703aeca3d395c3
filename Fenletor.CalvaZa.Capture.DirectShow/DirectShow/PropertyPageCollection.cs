using System;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// Gives the property pages that DirectShow filters offer.
    /// </summary>
    public class PropertyPageCollection
    {
        /// <summary>
        /// Returns the property page of the filter under the given title, or null when the filter
        /// has no page.
        /// </summary>
        public PropertyPage GetPropertyPage(IBaseFilter filter, string title)
        {
            ISpecifyPropertyPages specifyPropertyPages = filter as ISpecifyPropertyPages;
            if (specifyPropertyPages == null)
                return null;
            DsCAUUID pages;
            if (specifyPropertyPages.GetPages(out pages) != 0)
                return null;
            Marshal.FreeCoTaskMem(pages.pElems);
            if (pages.cElems == 0)
                return null;
            return new PropertyPage(title, specifyPropertyPages);
        }
    }
}
