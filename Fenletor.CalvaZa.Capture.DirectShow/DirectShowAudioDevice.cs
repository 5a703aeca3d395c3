using System;

using DirectShowLib;
using DShow = Fenletor.CalvaZa.DirectShow;

namespace Fenletor.CalvaZa.Capture.DirectShow
{
	/// <summary>
	/// Audio capture device implementation class based on the DirectShow
	/// </summary>
	public class DirectShowAudioDevice : DirectShowDevice, IAudioDevice, ICloneable
	{
		//-----------------------------------------------------------------------
		//  Constructor
		//-----------------------------------------------------------------------
		public DirectShowAudioDevice( DShow.Filter f) : base( f)
		{
		}

        #region ICloneable Interface

        //-----------------------------------------------------------------------
		/// <summary>
		/// Copies this device: a new device bound to the same moniker.
		/// </summary>
		/// <returns>The copy.</returns>
		//-----------------------------------------------------------------------
		public Object Clone()
		{
			return new DirectShowAudioDevice( new DShow.Filter(FilterCategory.AudioInputDevice, this.device.MonikerString) );
		}

		#endregion	// end of ICloneable Interface
	}
}
