/*
 * Declares the standard OLE message filter interface so that managed code can implement it and
 * decide how COM handles incoming calls, outgoing calls the callee rejected, and messages that
 * arrive while a call is waiting.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Fenletor.CalvaZa.Core
{
    // Define the IMessageFilter interface.
    [
    ComImport,
    Guid("00000016-0000-0000-C000-000000000046"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ComConversionLoss
    ]
    public interface IMessageFilter
    {
        /// <summary>
        /// PreserveSig hands back the int unchanged as the HRESULT, so COM reads the filter's
        /// answer directly.
        /// </summary>
        [
        PreserveSig,
        MethodImpl(MethodImplOptions.InternalCall)
        ]
        int HandleInComingCall(
            [In] uint dwCallType,
            [In] IntPtr htaskCaller,
            [In] uint dwTickCount,
            [In, MarshalAs(UnmanagedType.LPArray)] INTERFACEINFO[] lpInterfaceInfo);

        /// <summary>
        /// dwRejectType carries the callee's reason for rejecting or deferring the call.
        /// </summary>
        [
        PreserveSig,
        MethodImpl(MethodImplOptions.InternalCall)
        ]
        int RetryRejectedCall(
            [In] IntPtr htaskCallee,
            [In] uint dwTickCount,
            [In] uint dwRejectType);

        [
        PreserveSig,
        MethodImpl(MethodImplOptions.InternalCall)
        ]
        int MessagePending(
            [In] IntPtr htaskCallee,
            [In] uint dwTickCount,
            [In] uint dwPendingType);
    }
}
