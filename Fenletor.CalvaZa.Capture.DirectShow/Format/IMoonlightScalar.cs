using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format
{
    /// <summary>
    /// Configuration interface of the Moonlight Scalar frame resizer filter (CLSID
    /// DirectShowOutputFormat.MoonlightScalarGuid). put_Resize sets the output frame size and
    /// returns an HRESULT. Its interface ID is not known here: a [ComImport, Guid(...)] with the
    /// filter's IID is needed for the cast from the filter object to succeed.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMoonlightScalar
    {
        [PreserveSig]
        int put_Resize(Point size, int mode, [MarshalAs(UnmanagedType.Bool)] bool enable);
    }
}
