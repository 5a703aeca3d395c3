// Stand-in for DirectShowLib's helpers: DsGuid, DsError, DsUtils and DsDevice (the system device
// enumerator's view of one device category).
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    /// <summary>
    /// A GUID passed by reference to COM, where null stands for a NULL pointer.
    /// </summary>
    public class DsGuid
    {
        private Guid guid;

        public DsGuid(Guid g)
        {
            guid = g;
        }

        public static DsGuid FromGuid(Guid g)
        {
            return new DsGuid(g);
        }

        public static implicit operator DsGuid(Guid g)
        {
            return new DsGuid(g);
        }

        public override string ToString()
        {
            return guid.ToString();
        }
    }

    public static class DsError
    {
        /// <summary>
        /// Throws the exception for a failed HRESULT (negative); success codes pass.
        /// </summary>
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0)
                throw Marshal.GetExceptionForHR(hr);
        }
    }

    public static class DsUtils
    {
        /// <summary>
        /// Frees the format block of a media type, as the SDK's FreeMediaType does.
        /// </summary>
        public static void FreeAMMediaType(AMMediaType mediaType)
        {
            if (mediaType != null && mediaType.formatPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(mediaType.formatPtr);
                mediaType.formatPtr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Releases the filter reference that IPin.QueryPinInfo adds.
        /// </summary>
        public static void FreePinInfo(PinInfo pinInfo)
        {
            if (pinInfo.filter != null && Marshal.IsComObject(pinInfo.filter))
                Marshal.ReleaseComObject(pinInfo.filter);
        }
    }

    /// <summary>
    /// A device of a filter category: its friendly name and its moniker's display name.
    /// </summary>
    public class DsDevice : IDisposable
    {
        private string name;
        private string devicePath;

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// The moniker's display name, e.g. @device:pnp:\\?\usb#...; Marshal.BindToMoniker takes it.
        /// </summary>
        public string DevicePath
        {
            get { return devicePath; }
        }

        /// <summary>
        /// The devices registered in the category. This machine has no DirectShow, so no device is
        /// registered in any category and the list is empty, as on Windows for an empty category.
        /// </summary>
        public static DsDevice[] GetDevicesOfCat(Guid filterCategory)
        {
            return new DsDevice[0];
        }

        public void Dispose()
        {
        }
    }
}
