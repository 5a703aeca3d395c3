// Stand-in for DirectShowLib's COM interfaces (DirectShow, strmif.h / qedit.h / control.h): the
// interfaces and the members the project calls, with their interface IDs. On this machine no
// object implements them but the project's own callbacks (ISampleGrabberCB).
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public enum PinDirection
    {
        Input,
        Output
    }

    /// <summary>
    /// Physical input of a crossbar; values below Audio_Tuner are video connectors.
    /// </summary>
    public enum PhysicalConnectorType
    {
        Video_Tuner = 1,
        Video_Composite,
        Video_SVideo,
        Video_RGB,
        Video_YRYBY,
        Video_SerialDigital,
        Video_ParallelDigital,
        Video_SCSI,
        Video_AUX,
        Video_1394,
        Video_USB,
        Video_VideoDecoder,
        Video_VideoEncoder,
        Video_SCART,
        Video_Black,
        Audio_Tuner = 0x1000
    }

    /// <summary>
    /// Graph events read with IMediaEvent.GetEvent.
    /// </summary>
    public enum EventCode
    {
        Complete = 0x01,
        ErrorAbort = 0x03
    }

    /// <summary>
    /// These interfaces are declared without ComImport or an InterfaceType, unlike DirectShowLib,
    /// where they are COM imports, so here only .NET classes can implement them. IBaseFilter
    /// declares only EnumPins and does not derive from IMediaFilter as it does in the library.
    /// </summary>
    [Guid("56a86895-0ad4-11ce-b03a-0020af0ba770")]
    public interface IBaseFilter
    {
        int EnumPins(out IEnumPins ppEnum);
    }

    [Guid("56a86892-0ad4-11ce-b03a-0020af0ba770")]
    public interface IEnumPins
    {
        int Next(int cPins, IPin[] ppPins, IntPtr pcFetched);
    }

    [Guid("56a86891-0ad4-11ce-b03a-0020af0ba770")]
    public interface IPin
    {
        int QueryPinInfo(out PinInfo pInfo);
        int QueryDirection(out PinDirection pPinDir);
        int EnumMediaTypes(out IEnumMediaTypes ppEnum);
    }

    [Guid("89c31040-846b-11ce-97d3-00aa0055595a")]
    public interface IEnumMediaTypes
    {
        int Next(int cMediaTypes, AMMediaType[] ppMediaTypes, IntPtr pcFetched);
    }

    [Guid("56a8689f-0ad4-11ce-b03a-0020af0ba770")]
    public interface IFilterGraph
    {
        int AddFilter(IBaseFilter pFilter, string pName);
        int RemoveFilter(IBaseFilter pFilter);
        int FindFilterByName(string pName, out IBaseFilter ppFilter);
    }

    [Guid("56a868a9-0ad4-11ce-b03a-0020af0ba770")]
    public interface IGraphBuilder : IFilterGraph
    {
        int Connect(IPin ppinOut, IPin ppinIn);
        int RenderFile(string lpcwstrFile, string lpcwstrPlayList);
    }

    [Guid("93E5A4E0-2D50-11d2-ABFA-00A0C9C6E38D")]
    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder pfg);
        int GetFiltergraph(out IGraphBuilder ppfg);
        int SetOutputFileName(Guid pType, string lpstrFile, out IBaseFilter ppbf, out IFileSinkFilter ppSink);
        int FindInterface(DsGuid pCategory, DsGuid pType, IBaseFilter pbf, Guid riid, out object ppint);
        int RenderStream(DsGuid PinCategory, DsGuid MediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer);
        int FindPin(object pSource, PinDirection pindir, DsGuid PinCategory, DsGuid MediaType, bool fUnconnected, int ZeroBasedIndex, out IPin ppPin);
    }

    [Guid("a2104830-7c70-11cf-8bce-00aa00a3f1a6")]
    public interface IFileSinkFilter
    {
        int SetFileName(string pszFileName, AMMediaType pmt);
    }

    [Guid("C6E13340-30AC-11d0-A18C-00A0C9118956")]
    public interface IAMStreamConfig
    {
        int SetFormat(AMMediaType pmt);
        int GetFormat(out AMMediaType pmt);
        int GetNumberOfCapabilities(out int piCount, out int piSize);
        int GetStreamCaps(int iIndex, out AMMediaType ppmt, IntPtr pSCC);
    }

    [Guid("C6E13380-30AC-11d0-A18C-00A0C9118956")]
    public interface IAMCrossbar
    {
        int get_PinCounts(out int OutputPinCount, out int InputPinCount);
        int get_CrossbarPinInfo(bool IsInputPin, int PinIndex, out int PinIndexRelated, out PhysicalConnectorType PhysicalType);
    }

    [Guid("6B652FFF-11FE-4fce-92AD-0266B5D7C78F")]
    public interface ISampleGrabber
    {
        int SetOneShot(bool OneShot);
        int SetMediaType(AMMediaType pmt);
        int GetConnectedMediaType(AMMediaType pmt);
        int SetBufferSamples(bool BufferThem);
        int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback);
    }

    [Guid("0579154A-2B53-4994-B0D0-E773148EFF85")]
    public interface ISampleGrabberCB
    {
        int SampleCB(double SampleTime, IMediaSample pSample);
        int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
    }

    /// <summary>
    /// IMediaSample has no members in this stub, unlike DirectShowLib, where it carries the
    /// DirectShow sample methods such as GetPointer and GetSize.
    /// </summary>
    [Guid("56a8689a-0ad4-11ce-b03a-0020af0ba770")]
    public interface IMediaSample
    {
    }

    [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
    public interface IServiceProvider
    {
        int QueryService(DsGuid guidService, DsGuid riid, out object ppvObject);
    }

    [Guid("56a868b1-0ad4-11ce-b03a-0020af0ba770")]
    public interface IMediaControl
    {
        int Run();
        int Pause();
        int Stop();
    }

    /// <summary>
    /// Window styles given to the video window (WS_CHILD, WS_CLIPSIBLINGS, WS_CLIPCHILDREN).
    /// </summary>
    [Flags]
    public enum WindowStyle
    {
        Child = 0x40000000,
        ClipSiblings = 0x04000000,
        ClipChildren = 0x02000000
    }

    /// <summary>
    /// OLE Automation boolean: true is -1.
    /// </summary>
    public enum OABool
    {
        False = 0,
        True = -1
    }

    [Guid("56a868b4-0ad4-11ce-b03a-0020af0ba770")]
    public interface IVideoWindow
    {
        int put_WindowStyle(WindowStyle WindowStyle);
        int put_Visible(OABool Visible);
        int put_Owner(IntPtr Owner);
        int SetWindowPosition(int Left, int Top, int Width, int Height);
    }

    [Guid("54C39221-8380-11d0-B3F0-00AA003761C5")]
    public interface IAMAudioInputMixer
    {
        int put_MixLevel(double Level);
    }

    [Guid("56a868b6-0ad4-11ce-b03a-0020af0ba770")]
    public interface IMediaEvent
    {
        int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);
        int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2);
    }

    [Guid("56a868c0-0ad4-11ce-b03a-0020af0ba770")]
    public interface IMediaEventEx : IMediaEvent
    {
        int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
    }

    [Guid("B196B28B-BAB4-101A-B69C-00AA00341D07")]
    public interface ISpecifyPropertyPages
    {
        int GetPages(out DsCAUUID pPages);
    }
}
