/*
 * Declares two COM interfaces for reading and writing encoder parameters keyed by GUID. The first
 * follows the layout of the Windows codec API, passing values as VARIANTs through object
 * parameters; the second sets a string per GUID and reads back an object. Every method returns its
 * HRESULT for the caller to check, and each Guid argument marshals as a pointer to a GUID.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4
{
  /// <summary>
  /// Method order defines the vtable, so members must stay in this sequence.
  /// </summary>
  [ComImport, Guid("901db4c7-31ce-41a2-85dc-8fa0bf41b8da"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), SuppressUnmanagedCodeSecurity]
  public interface ICodecAPI
  {
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int IsSupported([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int IsModifiable([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api);

    /// <summary>
    /// Minimum, maximum and stepping come back as VARIANT-backed objects.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int GetParameterRange([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api, out object ValueMin, out object ValueMax, out object SteppingDelta);

    /// <summary>
    /// Returns a raw pointer plus a count; the caller must read that many values from native memory
    /// itself.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int GetParameterValues([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api, out IntPtr ip, out int ValuesCount);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int GetDefaultValue([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api, [MarshalAs(UnmanagedType.Struct)] out object Value);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int GetValue([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api, [MarshalAs(UnmanagedType.Struct)] out object Value);

    /// <summary>
    /// The value is passed by reference as a VARIANT.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetValue([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api, [In] ref object Value);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int RegisterForEvent([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api, [In] IntPtr userData);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int UnregisterForEvent([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetAllDefaults();

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetValueWithNotify([In, MarshalAs(UnmanagedType.LPStruct)] Guid Api, [In] ref object Value, out Guid[] ChangedParam, out int ChangedParamCount);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetAllDefaultsWithNotify(out Guid[] ChangedParam, out int ChangedParamCount);
  }

  /// <summary>
  /// Property Bag interface
  /// </summary>
  [ComImport, Guid("0F817204-82C8-4c12-884A-F45FB2F33A6E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ICodecProp
  {
    /// <summary>
    /// The string is marshalled as a BSTR.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetProperty([In, MarshalAs(UnmanagedType.LPStruct)] Guid GUID, [In, MarshalAs(UnmanagedType.BStr)] string value);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    int GetProperty([In, MarshalAs(UnmanagedType.LPStruct)] Guid GUID, [MarshalAs(UnmanagedType.Struct)] out object value);
  }
}
