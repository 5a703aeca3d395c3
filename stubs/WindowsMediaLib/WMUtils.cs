// Stand-in for WindowsMediaLib's WMUtils (the WMCreate* entry points of WMVCore.dll) and WMError.
// This machine has no Windows Media runtime, so each entry point fails as it does on Windows
// without it: the DLL cannot be loaded.
using System;
using System.Runtime.InteropServices;

namespace WindowsMediaLib
{
    public static class WMUtils
    {
        private const string Runtime = "WMVCore.dll";

        public static void WMCreateProfileManager(out IWMProfileManager ppProfileManager)
        {
            throw RuntimeMissing();
        }

        public static void WMCreateEditor(out IWMMetadataEditor ppMetadataEditor)
        {
            throw RuntimeMissing();
        }

        public static void WMCreateReader(IntPtr pUnkCert, Rights dwRights, out IWMReader ppReader)
        {
            throw RuntimeMissing();
        }

        public static void WMCreateWriter(IntPtr pUnkCert, out IWMWriter ppWriter)
        {
            throw RuntimeMissing();
        }

        private static DllNotFoundException RuntimeMissing()
        {
            return new DllNotFoundException("Unable to load DLL '" + Runtime + "': The specified module could not be found. (Exception from HRESULT: 0x8007007E)");
        }
    }

    public static class WMError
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
}
