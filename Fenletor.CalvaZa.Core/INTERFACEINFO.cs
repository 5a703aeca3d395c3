/*
 * Mirrors the COM INTERFACEINFO structure that HandleInComingCall receives, naming the interface
 * and method called.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenletor.CalvaZa.Core
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct INTERFACEINFO
    {
        [MarshalAs(UnmanagedType.IUnknown)]
        public object punk;

        public Guid iid;

        public UInt16 wMethod;
    }
}
