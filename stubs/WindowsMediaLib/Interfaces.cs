// Stand-in for WindowsMediaLib's COM interfaces of the Windows Media Format SDK: the interfaces and
// the members the project calls. Failures come as exceptions (COMException), so the methods
// return nothing. IConfigAsfWriter is the WM ASF Writer filter's configuration interface.
using System;
using System.Text;
using WindowsMediaLib.Defs;

namespace WindowsMediaLib
{
    /// <summary>
    /// Unlike WindowsMediaLib's declarations, these interfaces have no ComImport, Guid or
    /// InterfaceType attributes and hold only some of the native methods. A COM object from
    /// WMVCore.dll therefore cannot be cast to them; only managed classes implement them.
    /// </summary>
    public interface IWMProfileManager
    {
        void CreateEmptyProfile(WMVersion dwVersion, out IWMProfile ppProfile);
    }

    public interface IWMCodecInfo
    {
        void GetCodecInfoCount(Guid guidType, out int pcCodecs);
        void GetCodecFormatCount(Guid guidType, int dwCodecIndex, out int pcFormat);
        void GetCodecFormat(Guid guidType, int dwCodecIndex, int dwFormatIndex, out IWMStreamConfig ppIStreamConfig);
    }

    public interface IWMCodecInfo2 : IWMCodecInfo
    {
        void GetCodecName(Guid guidType, int dwCodecIndex, StringBuilder wszName, ref int pcchName);
    }

    public interface IWMCodecInfo3 : IWMCodecInfo2
    {
        void SetCodecEnumerationSetting(Guid guidCodecType, int dwCodecIndex, string pszName, AttrDataType Type, byte[] pValue, int dwSize);
    }

    public interface IWMProfile
    {
        void SetName(string pwszName);
        void SetDescription(string pwszDescription);
        void GetStreamCount(out int pcStreams);
        void GetStream(int dwStreamIndex, out IWMStreamConfig ppConfig);
        void AddStream(IWMStreamConfig pConfig);
        void CreateNewStream(Guid guidStreamType, out IWMStreamConfig ppConfig);
    }

    /// <summary>
    /// Empty here, while WindowsMediaLib's IWMProfile3 declares the further profile methods of that
    /// native interface.
    /// </summary>
    public interface IWMProfile3 : IWMProfile
    {
    }

    public interface IWMStreamConfig
    {
        void GetStreamNumber(out short pwStreamNum);
        void SetStreamNumber(short wStreamNum);
        void GetBitrate(out int pdwBitrate);
        void SetBitrate(int pdwBitrate);
        void SetBufferWindow(int msBufferWindow);
    }

    public interface IWMMediaProps
    {
        /// <summary>
        /// With a null type, gives the size the media type and its format block need.
        /// </summary>
        void GetMediaType(AMMediaType pType, ref int pcbType);
        void SetMediaType(AMMediaType pType);
    }

    public interface IWMVideoMediaProps : IWMMediaProps
    {
        void SetMaxKeyFrameSpacing(long llTime);
        void SetQuality(int dwQuality);
    }

    /// <summary>
    /// Empty here, while WindowsMediaLib's IWMInputMediaProps also declares GetConnectionName and
    /// GetGroupName.
    /// </summary>
    public interface IWMInputMediaProps : IWMMediaProps
    {
    }

    public interface IWMPropertyVault
    {
        void SetProperty(string pszName, AttrDataType pType, byte[] pValue, int dwSize);
    }

    public interface IConfigAsfWriter
    {
        void ConfigureFilterUsingProfile(IWMProfile pProfile);
    }

    public interface IWMHeaderInfo
    {
        void GetAttributeCount(short wStreamNum, out short pcAttributes);
        void GetAttributeByIndex(short wIndex, ref short pwStreamNum, StringBuilder pwszName, ref short pcchNameLen,
            out AttrDataType pType, byte[] pValue, ref short pcbLength);
        void GetAttributeByName(ref short pwStreamNum, string pszName, out AttrDataType pType, byte[] pValue, ref short pcbLength);
        void SetAttribute(short wStreamNum, string pszName, AttrDataType Type, byte[] pValue, short cbLength);
        void GetScriptCount(out short pcScripts);
        void GetScript(short wIndex, StringBuilder pwszType, ref short pcchTypeLen, StringBuilder pwszCommand,
            ref short pcchCommandLen, out long pcnsScriptTime);
        void AddScript(string pwszType, string pwszCommand, long cnsScriptTime);
    }

    public interface IWMHeaderInfo3 : IWMHeaderInfo
    {
        void GetCodecInfoCount(out int pcCodecInfos);
        void GetCodecInfo(int wIndex, ref short pcchName, StringBuilder pwszName, ref short pcchDescription,
            StringBuilder pwszDescription, out CodecInfoType pCodecType, ref short pcbCodecInfo, byte[] pbCodecInfo);
        void AddCodecInfo(string pwszName, string pwszDescription, CodecInfoType codecType, short cbCodecInfo, byte[] pbCodecInfo);
    }

    public interface IWMMetadataEditor
    {
        void Open(string pwszFilename);
        void Close();
        void Flush();
    }

    public interface IWMStatusCallback
    {
        void OnStatus(Status iStatus, int hr, AttrDataType dwType, IntPtr pValue, IntPtr pvContext);
    }

    public interface IWMReaderCallback : IWMStatusCallback
    {
        void OnSample(int dwOutputNum, long cnsSampleTime, long cnsSampleDuration, SampleFlag dwFlags, INSSBuffer pSample, IntPtr pvContext);
    }

    public interface IWMReaderCallbackAdvanced
    {
        void OnStreamSample(short wStreamNum, long cnsSampleTime, long cnsSampleDuration, SampleFlag dwFlags, INSSBuffer pSample, IntPtr pvContext);
        void OnTime(long cnsCurrentTime, IntPtr pvContext);
        void OnStreamSelection(short wStreamCount, short[] pStreamNumbers, StreamSelection[] pSelections, IntPtr pvContext);
        void OnOutputPropsChanged(int dwOutputNum, AMMediaType pMediaType, IntPtr pvContext);
        void AllocateForStream(short wStreamNum, int cbBuffer, out INSSBuffer ppBuffer, IntPtr pvContext);
        void AllocateForOutput(int dwOutputNum, int cbBuffer, out INSSBuffer ppBuffer, IntPtr pvContext);
    }

    public interface IWMReader
    {
        void Open(string pwszURL, IWMReaderCallback pCallback, IntPtr pvContext);
        void Close();
        void Start(long cnsStart, long cnsDuration, float fRate, IntPtr pvContext);
        void Stop();
    }

    public interface IWMReaderAdvanced
    {
        void SetUserProvidedClock(bool fUserClock);
        void DeliverTime(long cnsTime);
        void SetManualStreamSelection(bool fSelection);
        void SetReceiveStreamSamples(short wStreamNum, bool fReceiveStreamSamples);
    }

    public interface IWMWriter
    {
        void SetProfile(IWMProfile pProfile);
        void SetOutputFilename(string pwszFilename);
        void GetInputCount(out int pcInputs);
        void SetInputProps(int dwInputNum, IWMInputMediaProps pInput);
        void BeginWriting();
        void EndWriting();
    }

    public interface IWMWriterAdvanced
    {
        void WriteStreamSample(short wStreamNum, long cnsSampleTime, int msSampleSendTime, long cnsSampleDuration,
            SampleFlag dwFlags, INSSBuffer pSample);
    }

    public interface IWMWriterAdvanced2 : IWMWriterAdvanced
    {
        void SetInputSetting(int dwInputNum, string pszName, AttrDataType Type, byte[] pValue, short cbLength);
    }
}
