/*
 * Wraps one DirectShow capture filter as a video device, adding video queries and settings on top
 * of the shared DirectShowDevice base. Frame rate and frame size are read and written through the
 * base's GetSetting and SetSetting under the "AvgTimePerFrame" and "BmiHeader" keys. Size limits
 * come from a capabilities object built from the device's stream config on each call. Two
 * per-instance results are cached after first use: the source collection built from the capture
 * graph builder, and whether any output pin offers a DV media type. Dispose releases the cached
 * sources before the base cleanup, and Clone builds a fresh device from the same moniker with none
 * of that cached state.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics; 

using DirectShowLib;
using DShow = Fenletor.CalvaZa.DirectShow;

namespace Fenletor.CalvaZa.Capture.DirectShow
{
	/// <summary>
	/// Video capture device implementation class based on the DirectShow
	/// </summary>
	public class DirectShowVideoDevice : DirectShowDevice, IVideoDevice, ICloneable
	{
        /// <summary>
        /// Guards Dispose so that a second call skips both the source cleanup and the base call.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Holds the cached answer of IsOutputDeviceDV. It is read back without scanning pins again
        /// once the flag below is true, whether the answer was true or false.
        /// </summary>
        protected bool hasOutputDeviceDV = false;		// DV を出力するデバイスか.
        protected bool isOutputDeviceDVCalled = false;	// IsOutputDeviceDV() がコールされたか.

        /// <summary>
        /// Built on the first GetVideoSources call and reused afterwards. Only Dispose clears it.
        /// </summary>
        protected DShow.SourceCollection sources = null;			// ソースリスト.

		//-----------------------------------------------------------------------
		//  Constructor
		//-----------------------------------------------------------------------
		public DirectShowVideoDevice( DShow.Filter f) : base( f)
		{
		}

        //-----------------------------------------------------------------------
        // Dispose()
        //-----------------------------------------------------------------------
        protected override void Dispose( bool disposing)
        {
            // base.Dispose is reached only on the first call. Because it sits in the finally
            // below, it still runs when disposing the sources throws; in that case disposed stays
            // false.
            if( !disposed ) {
                try {
                    // The source collection is disposed only when disposing is true. A call with
                    // false just marks the object disposed and goes on to the base.
                    if( disposing ) {
                        if( sources != null )
                            this.sources.Dispose();
                        this.sources = null;
                    }
                    disposed = true;
                }
                finally {
                    base.Dispose( disposing);
                }
            }
        }

        //---------------------------------------------------------------------
        //  IVideoDevice Interface
        //---------------------------------------------------------------------

		//-----------------------------------------------------------------------
		/// <summary>
        /// ビデオソースの一覧を返す.
		/// </summary>
        /// <returns>ビデオソースのリスト.</returns>
		//-----------------------------------------------------------------------
        public ISource[] GetVideoSources()
        {
            // Without a graph builder the source collection cannot be built, so the call fails
            // before the cache is touched.
            if( this.CaptureGraphBuilder == null )
                throw new CaptureException("Graph builder interface has not been defined for this device.");
            // The source collection is built lazily and then cached. A failure while creating it
            // is raised as a CaptureException, and the next call tries again.
            if( this.sources == null ) {
                try {
                    // 入力ソースを作成する.
                    this.sources = new DShow.SourceCollection( CaptureGraphBuilder,
                                                                this.filter,
                                                                true);
                } catch( Exception e ) {
                    throw new CaptureException("Unable to list the video sources of this device.", e);
                }
            }
            List<ISource> sourceList = new List<ISource>( this.sources.Count );

            IEnumerator sourceEnum = this.sources.GetEnumerator();
            while( sourceEnum.MoveNext()) {
            }

            return sourceList.ToArray();
        }

        //-----------------------------------------------------------------------
		/// <summary>
        /// キャプチャフレームレート設定.
		/// </summary>
        /// <param name="rate" />
		//-----------------------------------------------------------------------
        public void SetInputFrameRate( double rate )
        {
            // AvgTimePerFrame is a frame duration in 100-nanosecond units, so the rate is
            // inverted. For 30 fps, 10,000,000 / 30 = 333333.33, truncated to 333333 by the cast
            // to long.
            long frameTime  = ( long )( 10000000 / rate );
            SetSetting("AvgTimePerFrame", frameTime);
        }

        //-----------------------------------------------------------------------
		/// <summary>
        /// キャプチャフレームレート取得.
		/// </summary>
		//-----------------------------------------------------------------------
        public double GetInputFrameRate( )
        {
            // This reverses SetInputFrameRate. A stored 333333 gives 10,000,000.0 / 333333, about
            // 30.00003, so a rate read back can differ slightly from the one set. A stored 0
            // yields positive infinity through double division.
            long frameTime = ( long )GetSetting("AvgTimePerFrame");
            return 10000000.0 / frameTime;
        }

        //-----------------------------------------------------------------------
		/// <summary>
        /// キャプチャサイズ設定.
		/// </summary>
        /// <param name="size" />
		//-----------------------------------------------------------------------
        public void SetInputFrameSize( Size size )
        {
            // The header is read first and only its width and height are replaced. Its other
            // fields, such as bit count and compression, go back unchanged in the same setting.
            BitmapInfoHeader infoHeader = (BitmapInfoHeader)GetSetting("BmiHeader");
            infoHeader.Width = size.Width;
            infoHeader.Height = size.Height;
            this.SetSetting("BmiHeader", infoHeader);
        }

		//-----------------------------------------------------------------------
		/// <summary>
        /// 現在のキャプチャサイズ取得.
		/// </summary>
        /// <returns>現在の入力フレームサイズ.</returns>
		//-----------------------------------------------------------------------
        public Size GetInputFrameSize( )
        {
            // The size comes from the device's current BmiHeader setting and is not kept by this
            // class.
            BitmapInfoHeader infoHeader = (BitmapInfoHeader)GetSetting("BmiHeader");
            Size size = new Size( infoHeader.Width, infoHeader.Height );
            return size;
        }

		//-----------------------------------------------------------------------
		/// <summary>
        /// 可能な最大のキャプチャサイズ取得.
		/// </summary>
        /// <returns>可能な最大入力フレームサイズ.</returns>
		//-----------------------------------------------------------------------
        public Size GetMaxFrameSize( )
        {
            // The last entry of InputSizes is taken as the maximum. An empty list throws
            // IndexOutOfRangeException.
            DShow.VideoCapabilities caps = new DShow.VideoCapabilities( this.device.StreamConfig );
            return caps.InputSizes[ caps.InputSizes.Length - 1 ];
        }

		//-----------------------------------------------------------------------
		/// <summary>
        /// 現在の出力サイズから、もっともそれに近いキャプチャサイズを取得.
		/// </summary>
        /// <param name="outputFrameSize">出力フレームサイズ.</param>
        /// <returns>もっとも近い入力サイズ.</returns>
		//-----------------------------------------------------------------------
        public Size GetInputFrameSizeFor( Size outputFrameSize )
        {
            // Picks the first listed size whose height reaches the requested height; width is not
            // compared. With sizes 320x240, 640x480 and 1280x720, a requested height of 600 stops
            // at 1280x720. A height of 1080 runs off the end, so the last size is returned
            // instead.
            DShow.VideoCapabilities caps = new DShow.VideoCapabilities( this.device.StreamConfig );
            int length = caps.InputSizes.Length;
            int index = 0;
            for( index = 0; index < length; index++ )
                if ( caps.InputSizes[index].Height >= outputFrameSize.Height )
                    break;

            if ( index < length )
            {
                Debug.WriteLine( String.Format("Found {0}x{1}", caps.InputSizes[index].Width, caps.InputSizes[index].Height));
                return caps.InputSizes[index];
            }
            else 
                return caps.InputSizes[length - 1];
        }

		//-----------------------------------------------------------------------
		/// <summary>
        /// 出力先のデバイスの子デバイスが DV 出力をサポートしているかどうか.
        /// dv のミキサーもしくは出力デバイスを接続して呼びだされるメソッドです.
		/// </summary>
        /// <returns>true: DV を出力するデバイス, false: DV 以外のビデオまたはオーディオ出力をする出力デバイス.</returns>
		//-----------------------------------------------------------------------
        public bool IsOutputDeviceDV()
        {
            // Once a scan has finished, later calls return the cached answer.
            if( isOutputDeviceDVCalled )
                return hasOutputDeviceDV;

            int hr;				// COM戻り値.

            // ピンを列挙する.
            IEnumPins pinEnum;
            // A one-element array is reused for every pin. Next returns 0 only when it has filled
            // that slot.
            IPin[] pin = new IPin[1];
            // A failing HRESULT is turned into an exception here, before anything needs releasing.
            hr = filter.EnumPins( out pinEnum);
            DsError.ThrowExceptionForHR( hr );

            // すべてのピンについて.
            while( pinEnum.Next( 1, pin, IntPtr.Zero) == 0) {
                // ピン方向.
                PinDirection direction;

                // ピンの方向を調べる.
                hr = pin[0].QueryDirection( out direction);
                // If a pin's direction cannot be read, the scan stops. The method then reports
                // false and caches that answer.
                if( hr != 0)
                    break;

                // 出力ピンの場合.
                if( direction == PinDirection.Output) {
                    // 可能なメディアタイプを列挙する.
                    IEnumMediaTypes typeEnum;
                    hr = pin[0].EnumMediaTypes( out typeEnum);

                    // A second DV subtype GUID, accepted alongside MediaSubType.DVSD; matching
                    // either one counts as DV output.
                    Guid DV_TYPE_SubType = new Guid( (int)0x64737664, 0x0000, 0x0010,
                                                     (byte)0x80, (byte)0x00, (byte)0x00,
                                                     (byte)0xAA, (byte)0x00, (byte)0x38,
                                                     (byte)0x9B, (byte)0x71);

                    // メディアタイプ.
                    AMMediaType[] mediaType = new AMMediaType[1];

                    // 可能なメディアタイプを列挙する.
                    while( typeEnum.Next( 1, mediaType, IntPtr.Zero) == 0) {
                        // DV がサポートされていれば、返す.
                        if ( mediaType[0] != null &&
                             ( ( mediaType[0].subType == MediaSubType.DVSD ) || 
                               ( mediaType[0].subType == DV_TYPE_SubType ) ) ) {
                            // On the first DV match the answer is cached, and the pin, the media
                            // type and both enumerators are released before returning. This is
                            // needed because the cleanup after the loop is skipped on this path.
                            this.hasOutputDeviceDV = true;
                            this.isOutputDeviceDVCalled = true;
                            if( pin[0] != null)
                                Marshal.ReleaseComObject( pin[0]);
                            if( mediaType[0] != null)
                                DirectShowLib.DsUtils.FreeAMMediaType( mediaType[0]);
                            Marshal.ReleaseComObject( typeEnum);
                            Marshal.ReleaseComObject( pinEnum);
                            return true;
                        }
                        // Each non-matching media type is freed before Next reuses the slot.
                        if( mediaType[0] != null)
                            DirectShowLib.DsUtils.FreeAMMediaType( mediaType[0]);
                    }
                    Marshal.ReleaseComObject( typeEnum);
                }
                Marshal.ReleaseComObject( pin[0]);
                // Clearing the slot tells the cleanup after the loop that this pin is already
                // released.
                pin[0] = null;
            }

            // Each pin is released at the end of its turn; only a pin left by the break above is
            // still held here.
            if( pin[0] != null)
                Marshal.ReleaseComObject( pin[0]);
            Marshal.ReleaseComObject( pinEnum);

            // A negative answer is cached too, so later calls skip the pin scan.
            this.isOutputDeviceDVCalled = true;
            return this.hasOutputDeviceDV;
        }

        #region ICloneable Interface

        //-----------------------------------------------------------------------
		/// <summary>
		/// 現在の VideoDevice クラスをコピーする.
		/// </summary>
		/// <returns>クローン デバイス.</returns>
		//-----------------------------------------------------------------------
		public Object Clone()
		{
			// source device を新規作成.
			// 同じ filter の instance を作成しても問題にならないようだ.
			return new DirectShowVideoDevice( new DShow.Filter(FilterCategory.VideoInputDevice, this.device.MonikerString) );
		}
		
		#endregion	// end of ICloneable Interface
    }
}
