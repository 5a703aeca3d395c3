// Stand-in for WindowsMediaLib's enumerations (wmsdkidl.h values of the Windows Media Format SDK)
// and the buffer interface INSSBuffer, which the project only passes on.
using System;

namespace WindowsMediaLib
{
    public enum AttrDataType
    {
        DWORD = 0,
        STRING = 1,
        BINARY = 2,
        BOOL = 3,
        QWORD = 4,
        WORD = 5,
        GUID = 6
    }

    public enum WMVersion
    {
        V9_0 = 0x00090000
    }

    [Flags]
    public enum Rights
    {
        None = 0
    }

    public enum Status
    {
        Opened = 1,
        EndOfFile = 4,
        Started = 11,
        Stopped = 12,
        Closed = 13
    }

    [Flags]
    public enum SampleFlag
    {
        None = 0,
        CleanPoint = 0x1
    }

    public enum CodecInfoType
    {
        Audio = 0,
        Video = 1,
        Unknown = -1
    }

    public enum StreamSelection
    {
        Off = 0,
        CleanPointOnly = 1,
        On = 2
    }

    public interface INSSBuffer
    {
    }
}
