/*
 * Declares a dual, COM-visible automation interface for starting a recording, plus an interface
 * exposing a TimecoderAddIn.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenletor.CalvaZa.Core.Interop
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual),
    ComVisible(true)]
    public interface ITimecoderAutomation
    {
        void StartRecording();
        Version Version { get; }
    }

    public interface ITimecoderOfficeAddIn
    {
        TimecoderAddIn CalvaZa { get; }
    }
}
