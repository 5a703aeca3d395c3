// Stand-in for DirectShowLib's COM classes. This machine has no DirectShow, so creating one fails
// as it does on Windows where the class is not registered: COMException 0x80040154
// (REGDB_E_CLASSNOTREG), with the message the .NET Framework gives.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    [Guid("e436ebb3-524f-11ce-9f53-0020af0ba770")]
    public class FilterGraph
    {
        public FilterGraph() { throw ComClass.NotRegistered(typeof(FilterGraph)); }
    }

    [Guid("BF87B6E1-8C27-11d0-B3F0-00AA003761C5")]
    public class CaptureGraphBuilder2
    {
        public CaptureGraphBuilder2() { throw ComClass.NotRegistered(typeof(CaptureGraphBuilder2)); }
    }

    [Guid("C1F400A4-3F08-11d3-9F0B-006008039E37")]
    public class NullRenderer
    {
        public NullRenderer() { throw ComClass.NotRegistered(typeof(NullRenderer)); }
    }

    [Guid("C1F400A0-3F08-11d3-9F0B-006008039E37")]
    public class SampleGrabber
    {
        public SampleGrabber() { throw ComClass.NotRegistered(typeof(SampleGrabber)); }
    }

    [Guid("4EB31670-9FC6-11cf-AF6E-00AA00B67A42")]
    public class DVSplitter
    {
        public DVSplitter() { throw ComClass.NotRegistered(typeof(DVSplitter)); }
    }

    internal static class ComClass
    {
        internal const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        internal static COMException NotRegistered(Type comClass)
        {
            return new COMException("Retrieving the COM class factory for component with CLSID {" + comClass.GUID.ToString().ToUpperInvariant()
                + "} failed due to the following error: 80040154 Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).",
                REGDB_E_CLASSNOTREG);
        }
    }
}
