/*
 * Collects Windows Media profile settings through setters and turns them into an IWMProfile in
 * Build. Build asks a new profile manager for an empty version 9 profile. It then adds a video
 * stream as number 1 and an audio stream as number 2. Each stream comes either from a codec format
 * picked by codec and format index, or from an uncompressed media type filled in by hand. For
 * compressed streams the VBR enumeration settings are applied to the codec before its format is
 * read; uncompressed streams fill WaveFormatEx or VideoInfoHeader structures in unmanaged memory.
 * The setters only store values, so they can be called in any order before Build, and each Build
 * call makes a new profile from the current values.
 */
using System;
using System.Runtime.InteropServices;

using System.Diagnostics;
using System.Drawing;

using System.Text;

using Fenletor.CalvaZa.DirectShow;
using WindowsMediaLib;
using WindowsMediaLib.Defs;
namespace Fenletor.CalvaZa.Capture.DirectShow.WindowsMediaFormat
{
    public class AsfProfileBuilder
    {
        /// <summary>
        /// Video rate-control choice. CreateVideoStream turns it into a pass count (off 0,
        /// quality-based 1, constrained and unconstrained 2) and uses it to decide which extra VBR
        /// properties are written.
        /// </summary>
        public enum VIDEO_VBR_MODE
        {
            VBR_OFF,
            VBR_QUALITYBASED,
            VBR_CONSTRAINED,
            VBR_UNCONSTRAINED,
        }

        private int width;														// 幅.
        private int height;														// 高さ.
        /// <summary>
        /// Not set by the constructor, so it stays 0 until SetVideoFPS is called. The uncompressed
        /// video path returns null for 0, and the compressed path divides by it.
        /// </summary>
        private int fps;														// フレームレート.
        private String name;													// プロファイル名.
        private String description;											// プロファイルの説明.
        private bool audioCompressed;											// 音声ストリームを圧縮形式にするか.
        private bool videoCompressed;											// 画像ストリームを圧縮形式にするか.
        /// <summary>
        /// Read only on the uncompressed audio path, for its sample rate, channel count and bits
        /// per sample.
        /// </summary>
        private WaveFormatEx waveFormat;										// 音声フォーマット.
        /// <summary>
        /// Read only on the uncompressed video path, for its subtype GUID, FourCC and bits per
        /// pixel.
        /// </summary>
        private Fenletor.CalvaZa.DirectShow.PixelFormat pixelFormat;		// 画像のピクセルフォーマット.
        Fenletor.CalvaZa.DirectShow.PixelFormat[] pixelFormats =
            new Fenletor.CalvaZa.DirectShow.PixelFormat[] {
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.RGB555 ,  0x0000 , 16),
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.RGB24  ,  0x0000 , 24),
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.RGB32  ,  0x0000 , 32),
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.I420   , 808596553, 12),
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.IYUV   , 1448433993, 12),
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.YV12   , 842094169, 12),
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.YUY2   , 844715353, 16),
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.UYVY   , 1498831189, 16),
                            new Fenletor.CalvaZa.DirectShow.PixelFormat( MediaSubType.YVYU   , 1431918169, 16) };
        /// <summary>
        /// Codec and format indexes refer to the list the profile manager reports through
        /// IWMCodecInfo3. The video path has no format index and always takes format 0 of its
        /// codec.
        /// </summary>
        private int audioCodecIndex;											// 音声コーデックインデックス.
        private int audioFormatIndex;											// 音声フォーマットインデックス.
        private int videoCodecIndex;											// 映像コーデックインデックス.

        private bool isAudioVBR;												// VBR か.
        private bool isVideoVBR;												// VBR か.

        /// <summary>
        /// Bits per second. It is used as the stream bitrate and is also written into the codec's
        /// VideoInfoHeader.
        /// </summary>
        private int videoBitrate;												// ビットレート.

        private int videoQuality;												// 画質.
        private VIDEO_VBR_MODE videoVBRMode;									// VBR モード.
        /// <summary>
        /// Written as _VBRQUALITY only in quality-based mode.
        /// </summary>
        private int videoVBRQuality;											// VBR 画質.
        /// <summary>
        /// Used only in constrained mode. A max buffer window of 0 leaves _BMAX unwritten.
        /// </summary>
        private int videoMaxBitrate;											// 映像の最大ビットレート.
        private int videoMaxBufferWindow;										// 映像の最大バッファウィンドウ.
        /// <summary>
        /// Converted to 100-nanosecond units before it is handed to SetMaxKeyFrameSpacing.
        /// </summary>
        private int videoSecondsPerKeyframe;									// Keyframe spacing.
        private bool hasAudioStream;											// ストリーム内に音声トラックがあるか.
        private bool hasVideoStream;											// ストリーム内に画像トラックがあるか.
        /// <summary>
        /// Assigned only in the constructor and passed to the codec as _PASSESUSED when compressed
        /// audio is VBR.
        /// </summary>
        private int audioPassCount;												// パス数

        /// <summary>
        /// In milliseconds. The uncompressed stream builders ignore both windows and set 0.
        /// </summary>
        private int audioBufferWindow;											// 音声バッファウィンドウ.
        private int videoBufferWindow;											// 映像バッファウィンドウ.

        //-----------------------------------------------------------------------
        //  constructor.
        //-----------------------------------------------------------------------
        public AsfProfileBuilder()
        {
            this.name = "Default";
            this.description = "";
            this.width = 320;
            this.height = 240;
            // 10000 ms, so both windows default to ten seconds.
            this.audioBufferWindow = this.videoBufferWindow = 10000;
            // There is no setter, so compressed audio is always built with one pass.
            this.audioPassCount = 1;
            this.audioCompressed = this.videoCompressed = false;
            // Both stream flags start false. Until HasAudioStream(true) or HasVideoStream(true) is
            // called, Build returns a profile with no streams.
            this.hasAudioStream = this.hasVideoStream = false;
        }

        //-----------------------------------------------------------------------
        //  HasAudioStream()
        //-----------------------------------------------------------------------
        public void HasAudioStream( bool exists)
        {
            // Together with the getter below, this decides whether Build adds stream 2.
            this.hasAudioStream = exists;
        }

        //-----------------------------------------------------------------------
        //  HasVideoStream()
        //-----------------------------------------------------------------------
        public void HasVideoStream( bool exists)
        {
            // Together with the getter below, this decides whether Build adds stream 1.
            this.hasVideoStream = exists;
        }

        //-----------------------------------------------------------------------
        //  HasAudioStream()
        //-----------------------------------------------------------------------
        public bool HasAudioStream()
        {
            return this.hasAudioStream;
        }

        //-----------------------------------------------------------------------
        //  HasVideoStream()
        //-----------------------------------------------------------------------
        public bool HasVideoStream()
        {
            return this.hasVideoStream;
        }

        //-----------------------------------------------------------------------
        //  SetFrameSize()
        //-----------------------------------------------------------------------
        public void SetFrameSize( int width, int height)
        {
            // Not checked here. On the uncompressed path, a zero width or height, or a width whose
            // bits per row are not whole bytes, makes the media type builder return null.
            this.width = width;
            this.height = height;
        }

        //-----------------------------------------------------------------------
        //  SetVideoFPS()
        //-----------------------------------------------------------------------
        public void SetVideoFPS( int fps)
        {
            // Must be nonzero before Build adds video: the compressed path divides 10,000,000 by
            // it.
            this.fps = fps;
        }

        //-----------------------------------------------------------------------
        //  SetName()
        //-----------------------------------------------------------------------
        public void SetName( String name)
        {
            this.name = name;
        }

        //-----------------------------------------------------------------------
        //  SetDescription()
        //-----------------------------------------------------------------------
        public void SetDescription( String desc)
        {
            this.description = desc;
        }

        //-----------------------------------------------------------------------
        //  IsAudioCompressed()
        //-----------------------------------------------------------------------
        public void IsAudioCompressed( bool compressed)
        {
            // Chooses between the codec-based audio stream and raw PCM in Build.
            this.audioCompressed = compressed;
        }

        //-----------------------------------------------------------------------
        //  IsVideoCompressed()
        //-----------------------------------------------------------------------
        public void IsVideoCompressed( bool compressed)
        {
            // Chooses between the codec-based video stream and the raw pixel-format stream in
            // Build.
            this.videoCompressed = compressed;
        }

        //-----------------------------------------------------------------------
        //  SetVideoBitrate()
        //-----------------------------------------------------------------------
        public void SetVideoBitrate( int bitrate)
        {
            // Ignored on the uncompressed path, which works out its own bitrate from the frame
            // size, bits per pixel and rate.
            this.videoBitrate = bitrate;
        }

        //-----------------------------------------------------------------------
        //  SetVideoQuality()
        //-----------------------------------------------------------------------
        public void SetVideoQuality( int quality)
        {
            // Passed unchanged to IWMVideoMediaProps.SetQuality on compressed video.
            this.videoQuality = quality;
        }

        //-----------------------------------------------------------------------
        //  SetVideoSecondsPerKeyframe()
        //-----------------------------------------------------------------------
        public void SetVideoSecondsPerKeyframe( int spkf)
        {
            // Whole seconds between key frames.
            this.videoSecondsPerKeyframe = spkf;
        }

        //-----------------------------------------------------------------------
        //  SetVideoVBRMode()
        //-----------------------------------------------------------------------
        public void SetVideoVBRMode( VIDEO_VBR_MODE vbrMode)
        {
            // Read only for compressed video; an undefined value makes CreateVideoStream return
            // null.
            this.videoVBRMode = vbrMode;
        }

        //-----------------------------------------------------------------------
        //  SetVideoVBRQuality()
        //-----------------------------------------------------------------------
        public void SetVideoVBRQuality( int vbrQuality)
        {
            // Written only when the mode is quality-based.
            this.videoVBRQuality = vbrQuality;
        }

        //-----------------------------------------------------------------------
        //  SetVideoMaxBitrate()
        //-----------------------------------------------------------------------
        public void SetVideoMaxBitrate( int maxBitrate)
        {
            // Used only in constrained mode, as _RMAX.
            this.videoMaxBitrate = maxBitrate;
        }

        //-----------------------------------------------------------------------
        //  SetVideoMaxBufferWindow()
        //-----------------------------------------------------------------------
        public void SetVideoMaxBufferWindow( int maxBufferWindow)
        {
            // Used only in constrained mode, as _BMAX when nonzero.
            this.videoMaxBufferWindow = maxBufferWindow;
        }

        //-----------------------------------------------------------------------
        //  SetVideoBufferWindow()
        //-----------------------------------------------------------------------
        public void SetVideoBufferWindow( int buffer)
        {
            // Used only for compressed video.
            this.videoBufferWindow = buffer;
        }

        //-----------------------------------------------------------------------
        //  SetAudioBufferWindow()
        //-----------------------------------------------------------------------
        public void SetAudioBufferWindow( int buffer)
        {
            // Used only for compressed audio.
            this.audioBufferWindow = buffer;
        }

        //-----------------------------------------------------------------------
        //  SetAudioCodecIndex()
        //-----------------------------------------------------------------------
        public void SetAudioCodecIndex( int index)
        {
            // Index into the audio codec list; audioFormatIndex then picks a format within that
            // codec.
            this.audioCodecIndex = index;
        }

        //-----------------------------------------------------------------------
        //  IsAudioVBR()
        //-----------------------------------------------------------------------
        public void IsAudioVBR( bool vbr)
        {
            // Sets both the codec's _VBRENABLED enumeration setting and the stream's _VBRENABLED
            // property for compressed audio.
            this.isAudioVBR = vbr;
        }

        //-----------------------------------------------------------------------
        //  IsVideoVBR()
        //-----------------------------------------------------------------------
        public void IsVideoVBR( bool vbr)
        {
            // Independent of the VBR mode: the mode still decides the pass count and extra
            // properties even when this is false.
            this.isVideoVBR = vbr;
        }

        //-----------------------------------------------------------------------
        //  SetWaveFormat()
        //-----------------------------------------------------------------------
        public void SetWaveFormat( WaveFormatEx format)
        {
            // Must be set before Build when audio is wanted and not compressed, since only its
            // fields feed the PCM type.
            this.waveFormat = format;
        }

        //-----------------------------------------------------------------------
        //  SetPixelFormat()
        //-----------------------------------------------------------------------
        public void SetPixelFormat( Fenletor.CalvaZa.DirectShow.PixelFormat format)
        {
            // Must be set before Build when video is wanted and not compressed.
            this.pixelFormat = format;
        }

        //-----------------------------------------------------------------------
        //  SetVideoCodecIndex()
        //-----------------------------------------------------------------------
        public void SetVideoCodecIndex( int index)
        {
            // Index into the video codec list reported by the profile manager.
            this.videoCodecIndex = index;
        }

        //-----------------------------------------------------------------------
        //  SetAudioFormatIndex()
        //-----------------------------------------------------------------------
        public void SetAudioFormatIndex( int index)
        {
            // Format index within the audio codec chosen by SetAudioCodecIndex.
            this.audioFormatIndex = index;
        }

        //-----------------------------------------------------------------------
        //  Build()
        //-----------------------------------------------------------------------
        public IWMProfile Build()
        {
            IWMProfile profile;
            IWMProfileManager manager;
            // A new manager is created on every call. Its IWMCodecInfo3 view supplies the codec
            // formats for the compressed paths.
            WMUtils.WMCreateProfileManager( out manager);
            // The IWMProfile3 view of this profile is used to create and add the streams and is
            // what Build returns.
            manager.CreateEmptyProfile( WMVersion.V9_0, out profile);
            IWMProfile3 profile3 = profile as IWMProfile3;
            IWMStreamConfig videoStream;
            // Video is added before audio. If adding video fails, audio is never attempted.
            if ( this.hasVideoStream) {
                if( this.videoCompressed) {
                    videoStream = this.CreateVideoStream( manager as IWMCodecInfo3, profile3, this.videoCodecIndex, this.videoBitrate, videoBufferWindow, this.width, this.height, this.fps,
                                                          this.videoQuality, this.videoSecondsPerKeyframe, this.isVideoVBR, this.videoVBRMode, this.videoVBRQuality, this.videoMaxBitrate, this.videoMaxBufferWindow);
                } else {
                    // No palette is passed: the palette pointer is zero and its size 0.
                    videoStream = this.CreateUncompressedVideoStream( profile3, this.pixelFormat.Format, this.pixelFormat.FourCC, (short)this.pixelFormat.BitsPerPixel, IntPtr.Zero, 0, 
                                                          this.width, this.height, this.fps);
                }
                // Stream numbers are fixed: 1 for video, 2 for audio.
                videoStream.SetStreamNumber( 1);
                try {
                    // A COMException from AddStream makes Build return null. Any other exception
                    // propagates to the caller.
                    profile3.AddStream( videoStream);
                } catch ( System.Runtime.InteropServices.COMException) {
                    return null;
                }
            }

            IWMStreamConfig audioStream;
            if ( this.hasAudioStream) {
                if( this.audioCompressed) {
                    // audioPassCount is 1, as set by the constructor.
                    audioStream = this.CreateAudioStream( manager as IWMCodecInfo3, profile, this.audioBufferWindow, this.audioCodecIndex, this.audioFormatIndex, this.isAudioVBR, this.audioPassCount);
                } else {
                    // Only the rate, channel count and bit depth of the stored WaveFormatEx are
                    // used; the PCM type is rebuilt from them.
                    audioStream = this.CreateUncompressedAudioStream( profile3, this.waveFormat.nSamplesPerSec, this.waveFormat.nChannels, this.waveFormat.wBitsPerSample);
                }
                audioStream.SetStreamNumber( 2);
                try {
                    profile3.AddStream( audioStream);
                } catch ( System.Runtime.InteropServices.COMException) {
                    return null;
                }
            }

            // Name and description are set after the streams have been added.
            profile3.SetName( this.name);
            profile3.SetDescription( this.description);
            return profile3;
        }

        //-----------------------------------------------------------------------
        //  CreateAudioStream()
        //-----------------------------------------------------------------------
        private IWMStreamConfig CreateAudioStream( IWMCodecInfo3 pCodecInfo3,
                                                   IWMProfile pProfile,
                                                   int dwBufferWindow,
                                                   int dwCodecIndex,
                                                   int dwFormatIndex,
                                                   bool fIsVBR,
                                                   int dwNumberOfPasses)
        {
            IWMStreamConfig pSConfig = null;
            IWMStreamConfig pFormatConfig = null;
            IWMPropertyVault pProps = null;
            AMMediaType mt = null;
            IWMMediaProps pMediaProps = null;

            // Starts an empty audio stream config. Its media type and bitrate are filled below
            // from the codec's format.
            pProfile.CreateNewStream( MediaType.Audio, out pSConfig );

            // The codec's VBR settings are applied first, then the format at the given codec and
            // format index is read, together with that format's own stream config.
            mt = this.CreateMediatypeForFormat( pCodecInfo3, out pFormatConfig, MediaType.Audio, dwCodecIndex, dwFormatIndex, fIsVBR, dwNumberOfPasses );

            int avgDatarate;
            // The bitrate is copied from the codec format's config, so the stream declares the
            // rate of the chosen format rather than a caller value.
            pFormatConfig.GetBitrate( out avgDatarate);
            pSConfig.SetBitrate( avgDatarate);
            pSConfig.SetBufferWindow( dwBufferWindow );

            pMediaProps = pSConfig as IWMMediaProps;
            pMediaProps.SetMediaType( mt );

            // _VBRENABLED is written as a 4-byte BOOL from an int. It is skipped when the stream
            // has no property vault, and an ArgumentException from the write is ignored.
            pProps = pSConfig as IWMPropertyVault;
            if( pProps != null ) {
                try {
                    pProps.SetProperty( "_VBRENABLED",
                                        AttrDataType.BOOL,
                                        BitConverter.GetBytes( fIsVBR ? 1 : 0),
                                        BitConverter.GetBytes( fIsVBR ? 1 : 0).Length );

                } catch( ArgumentException ) {

                } finally {

                    // Setting the local to null only drops this reference; the stream config still
                    // holds the vault.
                    pProps = null;
                }
            }
            return pSConfig;
        }

        //-----------------------------------------------------------------------
        //  CreateUncompressedAudioStream()
        //-----------------------------------------------------------------------
        private IWMStreamConfig CreateUncompressedAudioStream( IWMProfile profile,
                                                               int dwSamplesPerSec,
                                                               short wNumChannels,
                                                               short wBitsPerSample)
        {
            IWMStreamConfig pSConfig;
            profile.CreateNewStream( MediaType.Audio, out pSConfig);

            AMMediaType mediaType = this.CreateUncompressedAudioMediaType( dwSamplesPerSec, wNumChannels, wBitsPerSample);

            // Bits per second of raw PCM: 44100 Hz stereo at 16 bits gives 44100 * 2 * 16 =
            // 1,411,200.
            pSConfig.SetBitrate( dwSamplesPerSec * wNumChannels * wBitsPerSample);
            // Raw PCM is given a zero buffer window.
            pSConfig.SetBufferWindow( 0);

            IWMMediaProps pMediaProps = pSConfig as IWMMediaProps;
            pMediaProps.SetMediaType( mediaType);

            IWMPropertyVault pProps = pSConfig as IWMPropertyVault;
            // VBR is written as disabled. Here the cast result is used without a null check.
            pProps.SetProperty( "_VBRENABLED", AttrDataType.BOOL, BitConverter.GetBytes( 0), BitConverter.GetBytes( 0).Length);

            return pSConfig;
        }

        //-----------------------------------------------------------------------
        //  CreateVideoStream()
        //-----------------------------------------------------------------------
        private IWMStreamConfig CreateVideoStream( IWMCodecInfo3 pCodecInfo3,
                                                   IWMProfile pProfile,
                                                   int dwCodecIndex,
                                                   int dwBitrate,
                                                   int dwBufferWindow,
                                                   int dwWidth,
                                                   int dwHeight,
                                                   int dwFPS,
                                                   int dwQuality,
                                                   int dwSecPerKey,
                                                   bool fIsVBR,
	                                               VIDEO_VBR_MODE vbrMode,		            // VBR mode.
                                                   int dwVBRQuality,		                // VBR quality if WMVideo9UsesVBR.
                                                   int dwMaxBitrate,		                // max bitrate if WMVideo9RateShaping
                                                   int dwMaxBufferWindow)	                // max buffer window if WMVideo9RateShaping
        {
            IWMStreamConfig pSConfig = null;
            IWMPropertyVault pProps = null;
            AMMediaType mt = null;
            IWMVideoMediaProps pMediaProps = null;
            int dwNumberOfPasses;
            // Maps the mode to a pass count. An undefined mode value returns null before any
            // stream is created.
            switch ( vbrMode)
            {
                case VIDEO_VBR_MODE.VBR_OFF: dwNumberOfPasses = 0; break;
                case VIDEO_VBR_MODE.VBR_QUALITYBASED: dwNumberOfPasses = 1; break;
                case VIDEO_VBR_MODE.VBR_CONSTRAINED: dwNumberOfPasses = 2; break;
                case VIDEO_VBR_MODE.VBR_UNCONSTRAINED: dwNumberOfPasses = 2; break;
                default: return null;
            }

            // Bitrate and buffer window come from the caller. Only the media type is taken from
            // the codec's format.
            pProfile.CreateNewStream( MediaType.Video, out pSConfig );

            pSConfig.SetBitrate( dwBitrate );
            pSConfig.SetBufferWindow( dwBufferWindow );

            // The codec's format 0 is used as a base, then reshaped to the requested size, bitrate
            // and frame rate.
            mt = this.CreateVideoMediaType( pCodecInfo3, dwCodecIndex, dwFPS, dwWidth, dwHeight, dwBitrate, fIsVBR, dwNumberOfPasses);

            pMediaProps = pSConfig as IWMVideoMediaProps;
            pMediaProps.SetMediaType( mt );
            pMediaProps.SetQuality( dwQuality );
            // Seconds become 100-nanosecond units through a long multiply. For example, 300
            // seconds gives 3,000,000,000, which would not fit in an int.
            pMediaProps.SetMaxKeyFrameSpacing( dwSecPerKey * (long)10000000 );

            // The VBR properties are written only when the stream exposes a property vault. An
            // ArgumentException from any of these writes skips the rest but still returns the
            // stream.
            pProps = pSConfig as IWMPropertyVault;
            if( pProps != null ) {
                try {
                    pProps.SetProperty( "_VBRENABLED",
                                            AttrDataType.BOOL,
                                            BitConverter.GetBytes( fIsVBR ? 1 : 0),
                                            BitConverter.GetBytes( fIsVBR ? 1 : 0).Length );

                    switch( vbrMode) {
                        case VIDEO_VBR_MODE.VBR_QUALITYBASED:
                            // Quality-based VBR stores its target quality as a 4-byte DWORD.
                            pProps.SetProperty( "_VBRQUALITY",
                                                AttrDataType.DWORD,
                                                BitConverter.GetBytes( dwVBRQuality),
                                                BitConverter.GetBytes( dwVBRQuality).Length );
                            break;
                        case VIDEO_VBR_MODE.VBR_CONSTRAINED:
                            // Constrained VBR stores the peak bitrate. The peak buffer window is
                            // written only when it is nonzero.
                            pProps.SetProperty( "_RMAX",
                                                AttrDataType.DWORD,
                                                BitConverter.GetBytes( dwMaxBitrate),
                                                BitConverter.GetBytes( dwMaxBitrate).Length );
                            if( dwMaxBufferWindow != 0) {
                                pProps.SetProperty( "_BMAX",
                                                    AttrDataType.DWORD,
                                                    BitConverter.GetBytes( dwMaxBufferWindow),
                                                    BitConverter.GetBytes( dwMaxBufferWindow).Length);
                            }
                            break;
                        // Off and unconstrained modes write nothing beyond _VBRENABLED.
                        case VIDEO_VBR_MODE.VBR_OFF:
                        case VIDEO_VBR_MODE.VBR_UNCONSTRAINED:
                            break;
                        default:
                            return null;
                    }

                } catch( ArgumentException ) {

                } finally {

                    pProps = null;
                }
            }
            return pSConfig;
        }

        //-----------------------------------------------------------------------
        //  CreateUncompressedVideoStream()
        //-----------------------------------------------------------------------
        private IWMStreamConfig CreateUncompressedVideoStream( IWMProfile pProfile,
                                                               Guid guidFormat,
                                                               int dwFourCC,
                                                               short wBitsPerPixel,
                                                               IntPtr pbPaletteData,
                                                               int cbPaletteDataSize,
                                                               int dwWidth,
                                                               int dwHeight,
                                                               int dwFPS)
        {
            IWMStreamConfig pSConfig;
            pProfile.CreateNewStream( MediaType.Video , out pSConfig );

            // Raw video bitrate in bits per second: 24 bits at 320x240 and 30 fps gives 24 * 320 *
            // 240 * 30 = 55,296,000.
            pSConfig.SetBitrate( wBitsPerPixel * dwWidth * dwHeight * dwFPS );
            pSConfig.SetBufferWindow( 0 );

            // This returns null when the width does not fill whole bytes or when the width, height
            // or fps is zero.
            AMMediaType mt = this.CreateUncompressedVideoMediaType( guidFormat, dwFourCC, wBitsPerPixel, pbPaletteData, cbPaletteDataSize, dwFPS, dwWidth, dwHeight);

            IWMVideoMediaProps pMediaProps = pSConfig as IWMVideoMediaProps;
            pMediaProps.SetMediaType( mt);

            // Uncompressed video is always written with VBR disabled.
            bool fIsVBR = false;

            IWMPropertyVault pProps = pSConfig as IWMPropertyVault;
            if( pProps != null ) {
                try {
                    pProps.SetProperty( "_VBRENABLED",
                                        AttrDataType.BOOL,
                                        BitConverter.GetBytes( fIsVBR ? 1 : 0),
                                        BitConverter.GetBytes( fIsVBR ? 1 : 0).Length );

                } catch( ArgumentException ) {

                } finally {

                    pProps = null;
                }
            }
            return pSConfig;
        }

        //-----------------------------------------------------------------------
        //  CreateUncompressedAudioMediaType()
        //-----------------------------------------------------------------------
        private AMMediaType CreateUncompressedAudioMediaType( int dwSamplesPerSec,
                                                              short wNumChannels,
                                                              short wBitsPerSample)
        {
            AMMediaType mediaType = new AMMediaType();
            WaveFormatEx waveFormat = new WaveFormatEx();

            // Format tag 1 is WAVE_FORMAT_PCM.
            waveFormat.wFormatTag      = 1;
            waveFormat.nChannels       = wNumChannels;
            waveFormat.nSamplesPerSec  = dwSamplesPerSec;
            // Bytes per second from the block size. For 44100 Hz stereo at 16 bits, 2 * 16 / 8 = 4
            // bytes per block, so 44100 * 4 = 176,400.
            waveFormat.nAvgBytesPerSec = dwSamplesPerSec * (wNumChannels * wBitsPerSample / 8);
            waveFormat.nBlockAlign     = (short)(wNumChannels * wBitsPerSample / 8);
            waveFormat.wBitsPerSample  = wBitsPerSample;
            // PCM has no extra format bytes. The caller owns formatPtr, which comes from
            // AllocHGlobal.
            waveFormat.cbSize          = 0;

            mediaType.majorType            = MediaType.Audio;
            mediaType.subType              = MediaSubType.PCM;
            mediaType.fixedSizeSamples     = true;
            mediaType.temporalCompression  = false;
            // One sample is one block of all channels, the same value as nBlockAlign.
            mediaType.sampleSize           = wNumChannels * wBitsPerSample / 8;
            mediaType.formatType           = FormatType.WaveEx;
            mediaType.unkPtr               = IntPtr.Zero;
            mediaType.formatSize           = Marshal.SizeOf( typeof(WaveFormatEx));
            mediaType.formatPtr            = Marshal.AllocHGlobal( mediaType.formatSize );

            // The block was just allocated and holds nothing to free, so fDeleteOld is false.
            Marshal.StructureToPtr( waveFormat, mediaType.formatPtr, false);

            return mediaType;
        }

        //-----------------------------------------------------------------------
        //  CreateUncompressedVideoMediaType()
        //-----------------------------------------------------------------------
        private AMMediaType CreateUncompressedVideoMediaType( Guid guidFormat,
                                                              int dwFourCC,
                                                              short wBitsPerPixel,
                                                              IntPtr pbPaletteData,
                                                              int cbPaletteDataSize,
                                                              int dwFPS,
                                                              int dwWidth,
                                                              int dwHeight)
        {
            AMMediaType mediaType = new AMMediaType();
            VideoInfoHeader videoInfoHeader = new VideoInfoHeader();

            // Rejects widths whose rows are not a whole number of bytes. For example, 321 pixels
            // at 12 bits gives 3852 bits, and 3852 % 8 = 4, so it returns null.
            if( (dwWidth * wBitsPerPixel % 8) != 0) {
                return null;
            }

            // Both checks run before AllocHGlobal, so returning null here leaves no unmanaged
            // memory allocated.
            if( dwWidth == 0 || dwHeight == 0 || dwFPS == 0) {
                return null;
            }

            int formatSize = Marshal.SizeOf( typeof( VideoInfoHeader ));

            mediaType.majorType           = MediaType.Video;
            mediaType.subType             = guidFormat;
            mediaType.fixedSizeSamples    = true;
            mediaType.temporalCompression = false;
            // Bytes per frame: 12 bits at 320x240 gives 12 * 320 * 240 / 8 = 115,200.
            mediaType.sampleSize          = wBitsPerPixel * dwWidth * dwHeight / 8;
            mediaType.formatType          = FormatType.VideoInfo;
            mediaType.unkPtr              = IntPtr.Zero;
            mediaType.formatSize          = formatSize;
            mediaType.formatPtr           = Marshal.AllocHGlobal( formatSize );

            // Bits per second: 115,200 bytes * 30 fps * 8 = 27,648,000.
            videoInfoHeader.BitRate            = mediaType.sampleSize * dwFPS * 8;
            videoInfoHeader.SrcRect            = new Rectangle( 0, 0, dwWidth, dwHeight);
            videoInfoHeader.TargetRect         = new Rectangle( 0, 0, dwWidth, dwHeight);
            videoInfoHeader.BmiHeader.ImageSize = mediaType.sampleSize;
            videoInfoHeader.BmiHeader.Planes    = 1;
            // The header size is the marshaled size of BitmapInfoHeader itself, not of the whole
            // VideoInfoHeader.
            videoInfoHeader.BmiHeader.Size     = Marshal.SizeOf( typeof( BitmapInfoHeader));
            videoInfoHeader.BmiHeader.Width    = dwWidth;
            videoInfoHeader.BmiHeader.Height   = dwHeight;
            // The FourCC goes into the compression field, as given by the chosen pixel format.
            videoInfoHeader.BmiHeader.Compression = dwFourCC;
            videoInfoHeader.BmiHeader.BitCount = wBitsPerPixel;
            // Frame duration in 100-nanosecond units, using integer division: 30 fps gives 333333.
            videoInfoHeader.AvgTimePerFrame    = 10000000 / dwFPS;

            Marshal.StructureToPtr( videoInfoHeader, mediaType.formatPtr, false);

            return mediaType;
        }

        //-----------------------------------------------------------------------
        //  CreateMediatypeForFormat()
        //-----------------------------------------------------------------------
        private AMMediaType CreateMediatypeForFormat( IWMCodecInfo3 pCodecInfo3, out IWMStreamConfig ppFormatConfig, Guid guidCodecType, int dwCodecIndex, int dwFormatIndex, bool fIsVBR, int dwVBRPasses )
        {
            // VBR settings must be applied to the codec before the lookup, so that GetCodecFormat
            // runs with them in place.
            SetCodecVBRSettings( pCodecInfo3, guidCodecType, dwCodecIndex, fIsVBR, dwVBRPasses );
            return CreateMediatypeForFormat( pCodecInfo3, out ppFormatConfig, guidCodecType, dwCodecIndex, dwFormatIndex );
        }

        //-----------------------------------------------------------------------
        //  CreateMediatypeForFormat()
        //-----------------------------------------------------------------------
        private AMMediaType CreateMediatypeForFormat( IWMCodecInfo3 pCodecInfo3, out IWMStreamConfig ppFormatConfig, Guid guidCodecType, int dwCodecIndex, int dwFormatIndex )
        {
            IWMStreamConfig formatConfig = null;
            IWMMediaProps   mediaProps = null;
            int formatSize;
            AMMediaType mediaType = new AMMediaType();

            // Fetches the stream config of one format of the given codec.
            pCodecInfo3.GetCodecFormat( guidCodecType, dwCodecIndex, dwFormatIndex, out formatConfig );

            mediaProps = formatConfig as IWMMediaProps;

            formatSize = 0;
            // The first call passes no media type and only reports the needed size in formatSize.
            // The second call fills mediaType using that size.
            mediaProps.GetMediaType( null, ref formatSize );

            mediaType.formatSize = formatSize;

            mediaProps.GetMediaType( mediaType, ref formatSize );

            // The format's config is handed back so that callers, such as the audio path, can read
            // its bitrate.
            ppFormatConfig = formatConfig;
            return mediaType;
        }

        //-----------------------------------------------------------------------
        //  SetCodecVBRSettings()
        //-----------------------------------------------------------------------
        private void SetCodecVBRSettings( IWMCodecInfo3 pCodecInfo3, Guid guidCodecType, int dwCodecIndex, bool fIsVBR, int dwVBRPasses )

        {
            try {
                // Enables or disables VBR for the codec before its formats are read.
                pCodecInfo3.SetCodecEnumerationSetting( guidCodecType,
                                                        dwCodecIndex,
                                                        "_VBRENABLED",
                                                        AttrDataType.BOOL,
                                                        BitConverter.GetBytes( fIsVBR ? 1 : 0),
                                                        BitConverter.GetBytes( fIsVBR ? 1 : 0).Length );
            } catch( ArgumentException e) {
                // An ArgumentException is ignored when VBR is off, and the pass count is not
                // written. When VBR was requested, the error is traced and rethrown.
                if( !fIsVBR) {
                    return;
                }
                Trace.WriteLine( e.Message, "ERROR");
                throw e;
            }

            // The pass count is written only for VBR; constant-bitrate codecs are left with their
            // own setting.
            if( fIsVBR) {
                pCodecInfo3.SetCodecEnumerationSetting( guidCodecType,
                                                        dwCodecIndex,
                                                        "_PASSESUSED",
                                                        AttrDataType.DWORD,
                                                        BitConverter.GetBytes( dwVBRPasses),
                                                        BitConverter.GetBytes( dwVBRPasses).Length );
            }

        }

        //-----------------------------------------------------------------------
        //  CreateVideoMediaType()
        //-----------------------------------------------------------------------
        private AMMediaType CreateVideoMediaType( IWMCodecInfo3 pCodecInfo3, int dwCodecIndex, int dwFPS,
                                                  int dwWidth, int dwHeight, int dwBitrate, bool fIsVBR, int dwNumberOfPasses )
        {
            AMMediaType mediaType;
            VideoInfoHeader videoInfoHeader = new VideoInfoHeader();
            IWMStreamConfig formatConfig = null;
    
            // Format 0 of the chosen video codec is used, after VBR settings and the pass count
            // have been applied.
            mediaType = this.CreateMediatypeForFormat( pCodecInfo3, out formatConfig, MediaType.Video, dwCodecIndex, 0, fIsVBR, dwNumberOfPasses);

            // The codec's header is copied out so that its other fields survive. Only bitrate,
            // rectangles, width, height and frame duration are replaced.
            Marshal.PtrToStructure( mediaType.formatPtr, videoInfoHeader);
            videoInfoHeader.BitRate            = dwBitrate;
            videoInfoHeader.SrcRect            = new Rectangle( 0, 0, dwWidth, dwHeight );
            videoInfoHeader.TargetRect         = new Rectangle( 0, 0, dwWidth, dwHeight );
            videoInfoHeader.BmiHeader.Width    = dwWidth;
            videoInfoHeader.BmiHeader.Height   = dwHeight;
            // Integer division by the frame rate: 25 fps gives 400,000, and a frame rate of 0
            // throws DivideByZeroException.
            videoInfoHeader.AvgTimePerFrame    = 10000000 / dwFPS;
            // The edited header is written back into the same unmanaged block that the codec's
            // media type already owns.
            Marshal.StructureToPtr( videoInfoHeader, mediaType.formatPtr, false);

            return mediaType;
        }
    }
}
