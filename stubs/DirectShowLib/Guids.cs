// Stand-in for DirectShowLib's GUID constant classes (uuids.h values of the Windows SDK).
using System;

namespace DirectShowLib
{
    public static class MediaType
    {
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
        public static readonly Guid Audio = new Guid("73647561-0000-0010-8000-00AA00389B71");
        public static readonly Guid Interleaved = new Guid("73766169-0000-0010-8000-00AA00389B71");
    }

    public static class MediaSubType
    {
        public static readonly Guid PCM = new Guid("00000001-0000-0010-8000-00AA00389B71");
        public static readonly Guid DVSD = new Guid("64737664-0000-0010-8000-00AA00389B71");
        public static readonly Guid Asf = new Guid("3DB80F90-9412-11d1-ADED-0000F8754B99");
        public static readonly Guid RGB24 = new Guid("e436eb7d-524f-11ce-9f53-0020af0ba770");
    }

    public static class FormatType
    {
        public static readonly Guid VideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");
        public static readonly Guid WaveEx = new Guid("05589f81-c356-11ce-bf01-00aa0055595a");
    }

    public static class PinCategory
    {
        public static readonly Guid Capture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Preview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
    }

    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
        public static readonly Guid AudioInputDevice = new Guid("33D9A762-90C8-11d0-BD43-00A0C911CE86");
    }

    /// <summary>
    /// Search directions of ICaptureGraphBuilder2.FindInterface (LOOK_UPSTREAM_ONLY).
    /// </summary>
    public static class FindDirection
    {
        public static readonly Guid UpstreamOnly = new Guid("AC798BE0-98E3-11d1-B3F1-00AA003761C5");
    }
}
