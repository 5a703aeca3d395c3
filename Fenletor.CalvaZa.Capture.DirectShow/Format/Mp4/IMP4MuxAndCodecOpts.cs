/*
 * Declares managed mirrors of native enums, sequentially laid out structs and COM interfaces for
 * configuring an MP4 muxer and its H.264 and AAC codec options from DirectShow. Enum values cross
 * to native code as plain integers, and sequential structs keep their field order when marshalled,
 * so declaration order and explicit numbers must match the native definitions. The codec-options
 * interface takes an untyped pointer plus a version id, so the caller must marshal the right
 * struct into unmanaged memory first. The muxer interface returns HRESULTs instead of throwing,
 * while the codec-options interfaces turn failures into exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4
{
/// <summary>
/// NONE is -1 and YV12 is pinned to 0, so the rest count up from there: I420 is 1, YUY2 is 2 and so
/// on to RGB565 at 6; inserting or reordering a member shifts every later value sent to native
/// code.
/// </summary>
public enum MPDX4_ColorspaceType
{    
        MPDX4_COLORSPACE_NONE = -1,      // using native colorspace
        MPDX4_COLORSPACE_YV12 = 0,       // YV12 colorspace (YUV+planar)
        MPDX4_COLORSPACE_I420,           // I420 colorspace (YUV+planar)
        MPDX4_COLORSPACE_YUY2,           // YUY2 colorspace (YUV+2inter)
        MPDX4_COLORSPACE_ARGB32,         // ARGB colorspace (RGB+32bits)
        MPDX4_COLORSPACE_RGB32,          // RGB32 colorspace (RGB+32bits)
        MPDX4_COLORSPACE_RGB24,          // RGB24 colorspace (RGB+24bits)
        MPDX4_COLORSPACE_RGB565          // RGB565 colorspace (RGB+16bits)
} ;
    
/// <summary>
/// The ids are not contiguous (0, 20, 30); each is passed alongside an options pointer so the
/// native side knows which layout to read.
/// </summary>
public enum MPDX4_BaseCodecOpts_Version
{
    MPDX4_BASE_VERSION_10 = 0,
    MPDX4_BASE_VERSION_20 = 20,
    MPDX4_BASE_VERSION_30 = 30
};

/// <summary>
/// Each value is the level number times ten, e.g. level 3.1 is 31 and level 5.1 is 51.
/// </summary>
public enum MPDX4_H264Level
{
    MPDX4_H264LEVEL_10 = 10,
    MPDX4_H264LEVEL_11 = 11,
    MPDX4_H264LEVEL_12 = 12,
    MPDX4_H264LEVEL_13 = 13,
    MPDX4_H264LEVEL_20 = 20,
    MPDX4_H264LEVEL_21 = 21,
    MPDX4_H264LEVEL_22 = 22,
    MPDX4_H264LEVEL_30 = 30,
    MPDX4_H264LEVEL_31 = 31,
    MPDX4_H264LEVEL_32 = 32,
    MPDX4_H264LEVEL_40 = 40,
    MPDX4_H264LEVEL_41 = 41,
    MPDX4_H264LEVEL_42 = 42,
    MPDX4_H264LEVEL_50 = 50,
    MPDX4_H264LEVEL_51 = 51
};

/// <summary>
/// These explicit, non-contiguous numbers match the profile_idc values used by H.264, e.g. High is
/// 100.
/// </summary>
public enum MPDX4_H264Profile
{
    MPDX4_H264_BASE_PROFILE       = 66,
    MPDX4_H264_MAIN_PROFILE       = 77,
    MPDX4_H264_EXTENDED_PROFILE   = 88,
    MPDX4_H264_HIGH_PROFILE       = 100,
    MPDX4_H264_HIGH10_PROFILE     = 110, 
    MPDX4_H264_HIGH422_PROFILE    = 122,
    MPDX4_H264_HIGH444_PROFILE    = 144 
} ;
    
/// <summary>
/// Contiguous positions 0 to 6 in the same order as the profile enum, for use where an index is
/// needed rather than the profile number itself.
/// </summary>
public enum MPDX4_H264ProfileIndex
{    
    MPDX4_H264_BASE_PROFILE_IDX = 0,
    MPDX4_H264_MAIN_PROFILE_IDX,
    MPDX4_H264_EXTENDED_PROFILE_IDX,
    MPDX4_H264_HIGH_PROFILE_IDX,
    MPDX4_H264_HIGH10_PROFILE_IDX, 
    MPDX4_H264_HIGH422_PROFILE_IDX,
    MPDX4_H264_HIGH444_PROFILE_IDX	
} ;
    
    
    
public enum MPDX4_H264RateMethod
{
    MPDX4_H264RATEM_QUANT = 0,
    MPDX4_H264RATEM_CBR,	
    MPDX4_H264RATEM_VBR	
} ;

public enum MPDX4_H264KeyFrameMethod
{    
	MPDX4_H264METHOD_AUTO = 0,
	MPDX4_H264METHOD_USER
} ;

public enum MPDX4_InterlaceType
{
    MPDX4_INTERLACING_FRAME = 0,     // progressive coding
    MPDX4_INTERLACING_TOP_FIELD,     // interlaced top-field first
    MPDX4_INTERLACING_BOTTOM_FIELD  // interlaced bottom-field first
}


/// <summary>
/// Members are indexes, not kilobits: 384 kbps is 0 and each step down is the next index, so 128
/// kbps is 6 and 8 kbps is 14.
/// </summary>
public enum MPDX4_AAC_BitRate
{
    MPDX4_AAC_BRATE_384 = 0,
    MPDX4_AAC_BRATE_320,
    MPDX4_AAC_BRATE_256,
    MPDX4_AAC_BRATE_224,
    MPDX4_AAC_BRATE_192,
    MPDX4_AAC_BRATE_160,
    MPDX4_AAC_BRATE_128,
    MPDX4_AAC_BRATE_96,
    MPDX4_AAC_BRATE_80,
    MPDX4_AAC_BRATE_64,
    MPDX4_AAC_BRATE_56,
    MPDX4_AAC_BRATE_32,
    MPDX4_AAC_BRATE_24,
    MPDX4_AAC_BRATE_16,
    MPDX4_AAC_BRATE_8
} ;

/// <summary>
/// Also an index list in descending rate order: 96000 Hz is 0, 44100 Hz is 4 and 8000 Hz is 11.
/// </summary>
public enum MPDX4_AAC_SamplingRate
{
    MPDX4_AAC_SRATE_96000 = 0,
    MPDX4_AAC_SRATE_88200,
    MPDX4_AAC_SRATE_64000,
    MPDX4_AAC_SRATE_48000,
    MPDX4_AAC_SRATE_44100,
    MPDX4_AAC_SRATE_32000,
    MPDX4_AAC_SRATE_24000,
    MPDX4_AAC_SRATE_22050,
    MPDX4_AAC_SRATE_16000,
    MPDX4_AAC_SRATE_12000,
    MPDX4_AAC_SRATE_11025,
    MPDX4_AAC_SRATE_8000
} ;

public enum MPDX4_AAC_StereoMode
{
    MPDX4_AAC_CH_STEREO_LR = 0,
    MPDX4_AAC_CH_STEREO_MS,
    MPDX4_AAC_CH_STEREO_JOINT,
    MPDX4_AAC_CH_MONO
} ;

public enum MPDX4_AAC_BitLength
{
    /// <summary>
    /// 16-bit is index 0 and 8-bit is 1, the reverse of numeric order.
    /// </summary>
    MPDX4_AAC_BITLEN_16 = 0,
    MPDX4_AAC_BITLEN_8
} ;

public enum MPDX4_AAC_Profile
{
    MPDX4_AAC_PROFILE_LC = 0,
    MPDX4_AAC_PROFILE_LTP,
    MPDX4_AAC_PROFILE_MAIN,
    MPDX4_AAC_PROFILE_HE
} ;

public enum MPDX4_AAC_NoiseShaping
{
    MPDX4_AAC_NS_OFF = 0,
    MPDX4_AAC_NS_ON
};      
    

    // Resolution structure
    [StructLayout(LayoutKind.Sequential)]
    public struct MPDX4_Resolution
    {        
        public  Int32   width;
        public  Int32   height ; 
    } ;
    
    // BaseVideoParams structure
    [StructLayout(LayoutKind.Sequential)]
    public struct MPDX4_BaseVideoParams
    {        
        /// <summary>
        /// Nested struct is laid out inline, so width and height occupy the first eight bytes of
        /// this struct.
        /// </summary>
        public MPDX4_Resolution resolution;
        public MPDX4_ColorspaceType color_format;
        /// <summary>
        /// Unsigned and in kilobits.
        /// </summary>
        public uint bitrate_kb;
        public Int32  aspect_ratio_width; 
        public Int32  aspect_ratio_height;
        public Double framerate;
        public Double duration;
        public MPDX4_InterlaceType interlace_type;
    } ;
            
    
    // RC structure
    [StructLayout(LayoutKind.Sequential)]
    public struct MPDX4_H264RateOptions
    {       
        public  uint max_qp;
        public  uint min_qp;
        public  uint max_dqp;   
        public  uint max_intra_qp;
        public  uint queue_size;
        public  Double min_fsize;
        public  Double max_fsize; 
        public  Double i_frames_mult;  
    } ;
    
    
    
    // H264 Control structure
    [StructLayout(LayoutKind.Sequential)]
    public struct MPDX4_H264RateControls
    {
        /// <summary>
        /// The enum marshals as a 32-bit integer followed by three signed bytes, so the native
        /// struct must use 8-bit quantizers in this same I, P, B order.
        /// </summary>
        public  MPDX4_H264RateMethod method;  
        public  SByte quantizer_value_i;
        public  SByte quantizer_value_p;  
        public  SByte quantizer_value_b;     
    } ;
    
    
    
    // H264 key frame structure
    [StructLayout(LayoutKind.Sequential)]
    public struct MPDX4_H264KeyFrameOpts
    {
        /// <summary>
        /// Method selects automatic or user placement; the two distances are 32-bit integers.
        /// </summary>
        public	MPDX4_H264KeyFrameMethod	method;
        public	Int32						distance_i;
        public  Int32						distance_idr;
       
    } ;
    
    // AAC encoder parameters
    [StructLayout(LayoutKind.Sequential)]
    public struct MPDX4_AacEncoderParams : MPDX4_BaseCodecOpts
    {
        public  MPDX4_AAC_BitRate       bitrate_mode;
        public  MPDX4_AAC_SamplingRate  samplingrate_mode;
        public  MPDX4_AAC_StereoMode    stereo_mode;
        public  MPDX4_AAC_BitLength     bitlength_mode;
        public  MPDX4_AAC_Profile       profile_mode;
        public  MPDX4_AAC_NoiseShaping  ns_mode;
        Boolean allow_multi_channel_audio;
    } ;

    /// <summary>
    /// Methods here are not PreserveSig, so a failing HRESULT is raised as an exception; vtable
    /// order follows declaration order, so methods must not be reordered.
    /// </summary>
    [ComImport, Guid("68564EA2-5918-4dd1-9F06-3AF647A855C9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface  INanocosmosCodecOpts2
    {
            /// <summary>
            /// Reports an integer version for this second options interface.
            /// </summary>
            void GetCodecOpts2Version([Out]out int version);

            /// <summary>
            /// The struct is passed by pointer together with the version id that tells the native
            /// side how to read it.
            /// </summary>
            void SetRateControl(
                [In] ref MPDX4_RateControl pRateControl,
                MPDX4_BaseCodecOpts_Version id);
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct MPDX4_RateControl
    {
       /// <summary>
       /// Signed here, unlike the unsigned bitrate in the base video params.
       /// </summary>
       public  Int32 bitrate_kb;
    } ;

    [ComImport, Guid("698E0F57-B828-4c40-8867-095FF49F77D6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INanocosmosCodecOpts
    {
        /// <summary>
        /// Reports which options version the filter uses, which the caller can pass back as the id
        /// argument below.
        /// </summary>
        void GetCodecOptsVersion([Out]out MPDX4_BaseCodecOpts_Version version);

        /// <summary>
        /// Options is a raw pointer to a struct the caller has marshalled to unmanaged memory; the
        /// id must describe that struct's layout.
        /// </summary>
        void CheckCodecOptions(
            IntPtr options,
            MPDX4_BaseCodecOpts_Version id);

        void InitCodecOptions(
            IntPtr options,
            MPDX4_BaseCodecOpts_Version id);

        void SetCodecOptions(
            IntPtr options,
            MPDX4_BaseCodecOpts_Version id);
    }

    /// <summary>
    /// Values 0 to 8 select a container; the two options above 0xFF sit in bits that don't overlap
    /// those values, e.g. 0x00000003 | 0x00000200 is 0x203.
    /// </summary>
    public enum MP4MuxType
    {
        MP4MUXTYPE_FILEEXT_AUTO = 0x00000000, // Auto detect by file extensions: *.3gp, *.3g2 or others -> .mp4
        MP4MUXTYPE_MOV = 0x00000001,
        MP4MUXTYPE_3GP = 0x00000002,
        MP4MUXTYPE_MP4_STANDARD = 0x00000003,
        MP4MUXTYPE_MP4_IPOD = 0x00000004,
        MP4MUXTYPE_MP4_PSP = 0x00000005,
        MP4MUXTYPE_MPEG2_BROADCAST_XDCAM = 0x00000006,
        MP4MUXTYPE_MPEG2_BROADCAST_IMX = 0x00000007,
        MP4MUXTYPE_MPEG2_BROADCAST_GENERIC = 0x00000008,

        MP4MUXTYPE_MP4_SMALL_FILES = 0x00000100, // Switch to minimize extra space cost. But will cost more time to remux.
        MP4MUXTYPE_MP4_MOOV_ADVANCE = 0x00000200, // Option to move "moov" ahead. But may cost more time to remux.
    }

    public enum MP4MuxInterleaving
    {
        /// <summary>
        /// Zero is sequential, one is block interleaving.
        /// </summary>
        MP4MUX_INTERLEAVING_NONE = 0, // Sequential Interleaving keeps stream data continuous without interruptions.
        MP4MUX_INTERLEAVING_BLOCK = 1, // Block Interleaving interleaves stream data data.
    }

    [ComImport, Guid("701D3A21-5041-45ad-ACBC-E025C294A690"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INanocosmosMP4Muxer
    {
        /// <summary>
        /// With PreserveSig each method returns the HRESULT itself, which the caller checks; a
        /// failure is not turned into an exception.
        /// </summary>
        [PreserveSig]
        int SetMuxType(MP4MuxType muxType);

        /// <summary>
        /// Returns the HRESULT directly; the caller must test it.
        /// </summary>
        [PreserveSig]
        int SetInterleaving(MP4MuxInterleaving muxInterleaving);

        /// <summary>
        /// Check the returned HRESULT before using the out value.
        /// </summary>
        [PreserveSig]
        int GetMuxType([Out]out MP4MuxType muxType);

        [PreserveSig]
        int GetInterleaving([Out]out MP4MuxInterleaving muxInterleaving);

        /// <summary>
        /// Timecode comes back as a 32-bit integer.
        /// </summary>
        [PreserveSig]
        int GetFirstTimecode([Out] out int timecode);

        /// <summary>
        /// A bool in a COM method signature marshals by default as a 4-byte Win32 BOOL.
        /// </summary>
        [PreserveSig]
        int GetWriteTimecodeTrack([Out] out bool write);

        /// <summary>
        /// Pairs with the getter above; the value is a 32-bit integer.
        /// </summary>
        [PreserveSig]
        int SetFirstTimecode(int timecode);

        /// <summary>
        /// Also marshalled as a 4-byte BOOL.
        /// </summary>
        [PreserveSig]
        int SetWriteTimecodeTrack(bool write);
    }
}
