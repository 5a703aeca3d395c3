using System;
using System.Runtime.InteropServices;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4
{
	public enum MONO_AVC_LEVEL
	{
		/// <summary>
		/// Level 1b sits between 1 and 1.1, so these values are positions, not level times ten as
		/// in MPDX4_H264Level.
		/// </summary>
		MONO_AVC_LEVEL_1 = 0,
		MONO_AVC_LEVEL_1B,
		MONO_AVC_LEVEL_1_1,
		MONO_AVC_LEVEL_1_2,
		MONO_AVC_LEVEL_1_3,
		MONO_AVC_LEVEL_2,
		MONO_AVC_LEVEL_2_1,
		MONO_AVC_LEVEL_2_2,
		MONO_AVC_LEVEL_3,
		MONO_AVC_LEVEL_3_1,
		MONO_AVC_LEVEL_3_2,
		MONO_AVC_LEVEL_4,
		MONO_AVC_LEVEL_4_1,
		MONO_AVC_LEVEL_4_2,
		MONO_AVC_LEVEL_5,
		MONO_AVC_LEVEL_5_1
	}
    
	public enum MONO_AVC_INTRA
	{
		MONO_AVC_INTRA_LOW = 0,
		MONO_AVC_INTRA_HIGH
	}
    
	public enum MONO_AVC_INTER 
	{ 
		MONO_AVC_INTER_LOW = 0,
		MONO_AVC_INTER_MID,
		MONO_AVC_INTER_HIGH
	}
    
	public enum MONO_AVC_SUBPEL
	{ 
		MONO_AVC_SUBPEL_NO = 0,
		MONO_AVC_SUBPEL_HALF_LO,
		MONO_AVC_SUBPEL_HALF_HI,
		MONO_AVC_SUBPEL_QUART_LO,
		MONO_AVC_SUBPEL_QUART_HI
	}
    
	public enum MONO_AVC_BPYRAMID
	{ 
		MONO_AVC_BPYRAMID_NONE = 0,
		MONO_AVC_BPYRAMID_STRICT,
		MONO_AVC_BPYRAMID_NORMAL
	}
    
	public enum MONO_AVC_BFRAMESADAPTIVE
	{ 
		MONO_AVC_BFRAMESADAPTIVE_DISABLED = 0,
		MONO_AVC_BFRAMESADAPTIVE_FAST,
		MONO_AVC_BFRAMESADAPTIVE_OPTIMAL,
	}
    
	public enum MONO_AVC_TRELLIS
	{ 
		MONO_AVC_TRELLIS_DISABLED = 0,
		MONO_AVC_TRELLIS_MACROBLOCK,
		MONO_AVC_TRELLIS_ALLMODES
	}
    
	public enum MONO_AVC_WEIGHTED
	{ 
		MONO_AVC_WEIGHTED_DISABLED = 0,
		MONO_AVC_WEIGHTED_PFRAMES,
		MONO_AVC_WEIGHTED_PANDBFRAMES
	}
    
	public enum MONO_AVC_DIRECTMV
	{ 
		MONO_AVC_DIRECTMV_NONE = 0,
		MONO_AVC_DIRECTMV_AUTO,
		MONO_AVC_DIRECTMV_SPATIAL,
		MONO_AVC_DIRECTMV_TEMPORAL
	}
    
	public enum MONO_AVC_RC_MODE
	{ 
		MONO_AVC_RC_MODE_ABR = 0,
		MONO_AVC_RC_MODE_CQP,
		MONO_AVC_RC_MODE_CRF
	}

	// Set up the base interface
	[ComImport, Guid("A519B1EF-EB84-4a49-AE39-38DC4533EBC1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMonogramX264
	{        
	/// <summary>
	/// Each method returns its HRESULT (PreserveSig); the configuration is passed by pointer.
	/// </summary>
	[PreserveSig]
	int                 SetBitrate      (int bitrate_kbps);         
	[PreserveSig]
	int                 GetConfig       (out MONOGRAM_X264_CONFIG config);
	[PreserveSig]
	int                 SetConfig       ([In] ref MONOGRAM_X264_CONFIG config);
	} 

	/// <summary>
	/// The fields are private, so this struct can only be filled with defaults from managed code.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MONOGRAM_X264_VIDEOPROPS 
	{			
		int         width;
		int         height;
		int         fps_num;
		int         fps_den;
	};

	/// <summary>
	/// Each bool is marshalled as a four-byte Win32 BOOL by default, and the layout must match the
	/// native config exactly or every later field is misread.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MONOGRAM_X264_CONFIG 
	{	
	// H264 level(hardware codec must have the supporting.)	
	public  Int32                level;					

	//parallel encoding
	public  bool                  parallel;				

	// CABAC enabled
	public  bool                  cabac;              
                                        
	// interlace		        
	public  bool                  interlaced;			

	//de-blocking enabled
	public  bool                  deblocking;					

	// deblocking strength [-6 : 0 ]
	public  Int32                deblock_strength;				

	// AU divider enabled
	public  bool                  au_delimiters;				

	// annexb Enabled
	public  bool                  annexb;                   

	// Reference frames (hardware codec must have the supporting.)
	public  Int32                reference_frames;			

	// Minimum key frame interval
	public  Int32                key_int_min;				

	// Maximum key frame interval
	public  Int32                key_int_max;              

	// Bframes [0..5]
	public  Int32                bframes;

	//Rate Control method [MONO_AVC_RC_MODE]
	public  Int32               rcmethod;   				
                                        
	// Bitrate
	public  Int32               bitrate_kbps;                           

	// Bitrate Tolerance[0 ..50]        
	public  Int32                tolerance_percent;    

	// Quantization minimum  (VBR only)
	public  Int32               qp_min;   
 
	// Quantization maximum  (VBR only)
	public  Int32               qp_max;	

   // Quantization level      (CQP Only)
	public  Int32               const_qp;                        

	//intra partitions [MONO_AVC_INTRA]
	public  Int32               partitions_intra;				

	//inter partitions  [MONO_AVC_INTER]
	public  Int32               partitions_inter;				

	//subpixel refinements  [MONO_AVC_SUBPEL]
	public  Int32               subpixel_refine;  			

	// bframes pyramid enabled
	public  bool                bframes_pyramid;

	// bframes adaptive [MONO_AVC_BFRAMESADAPTIVE]
	public  Int32				adaptive_b_frames;

	// mixed references enabled
	public  bool				mixed_references;

	//weighted prediction enabled
	public  bool				weighted_prediction;
	};
}
