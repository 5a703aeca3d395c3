using System;
using System.Collections.Generic;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow.Filters
{
    /// <summary>
    /// Lists the DirectShow devices of a filter category.
    /// </summary>
    public class FiltersFactory
    {
        /// <summary>
        /// Returns the devices of the category in the system device enumerator's order, so the first
        /// one is the default device. The list is empty when the category has no device.
        /// </summary>
        public List<Filter> GetFilters(Guid category)
        {
            DsDevice[] devices = DsDevice.GetDevicesOfCat(category);
            List<Filter> filters = new List<Filter>(devices.Length);
            foreach (DsDevice device in devices)
            {
                filters.Add(new Filter(device));
                device.Dispose();
            }
            return filters;
        }
    }
}
