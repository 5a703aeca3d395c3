/*
 * Abstract base for DirectShow output formats: it stores the video settings, audio settings and
 * file name that an application sets, and gives derived formats helpers for building a graph.
 * Derived classes implement Create, Configure and ChangeOutputFilename. The base GetName,
 * HasAudio, HasVideo and GetFileExtension throw, so any derived format that is asked for them must
 * override them. The optional resize chain takes two steps: AddFrameResizer adds a scaling filter
 * and a color space converter to the graph, then ConnectFrameResizer wires the source pin, scaler,
 * converter and target pin in that order. Dispose and the finalizer release both filters.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

using DirectShowLib;

using Fenletor.CalvaZa.Capture.DirectShow;

namespace Fenletor.CalvaZa.Capture.DirectShow.Format
{
    public abstract class DirectShowOutputFormat : Fenletor.CalvaZa.Capture.Format.OutputFormat, IDisposable
    {
        bool disposed = false;

        //colorspace converter, frame resizer
        public static Guid MoonlightScalarGuid = new Guid("A42A91C1-AADB-11D4-AE90-CDAC2A7C2567");
        /// <summary>
        /// Class IDs that AddFrameResizer passes to Type.GetTypeFromCLSID.
        /// </summary>
        public static Guid ColorSpaceConverterGuid = new Guid("1643E180-90F5-11CE-97D5-00AA0055595A");

        /// <summary>
        /// Created by AddFrameResizer; while either is null, ConnectFrameResizer returns without
        /// connecting anything.
        /// </summary>
        protected IBaseFilter moonlightScalarFilter;
        protected IBaseFilter colorConverterFilter;
    
        /// <summary>
        /// Stored as given by SetVideoSettings and SetAudioSettings, with no range checks.
        /// </summary>
        protected int videoBitrate;
        protected Size frameSize;
        protected double frameRate;

        protected int audioBitrate;
        protected int samplingRate;
        protected short samplingSize;
        protected int channels;

        protected string outputFilename;

        // Video and audio settings were set by the application
        protected bool videoConfigured;
        protected bool audioConfigured;

        #region Abstract methods

        public abstract void Create(ICaptureGraphBuilder2 captureGraphBuilder);

        public abstract void Configure(ICaptureGraphBuilder2 captureGraphBuilder, IBaseFilter videoSource, IBaseFilter audioSource);

        public abstract void ChangeOutputFilename(string filename);

        #endregion

        ~DirectShowOutputFormat()
        {
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases only the two resize filters. The finalizer and Dispose share this path, and the
        /// flag makes later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (moonlightScalarFilter != null)
                    Marshal.ReleaseComObject(moonlightScalarFilter);
                moonlightScalarFilter = null;
                
                if (colorConverterFilter != null)
                    Marshal.ReleaseComObject(colorConverterFilter);
                colorConverterFilter = null;
            }

            disposed = true;
        }

        #endregion

        /// <summary>
        /// Must run before ConnectFrameResizer. A scaler class that is not registered surfaces as
        /// MustBeInstalledException, and any other COM error is traced and rethrown. The color
        /// space converter is created without that translation, so its failures propagate
        /// unchanged.
        /// </summary>
        protected void AddFrameResizer(IGraphBuilder graphBuilder)
        {
            Type t = null;
            try
            {
                t = Type.GetTypeFromCLSID(MoonlightScalarGuid);
                moonlightScalarFilter = Activator.CreateInstance(t) as IBaseFilter;
            }
            catch (COMException comEx)
            {
                if (comEx.ErrorCode == DirectShowCapture.REGDB_E_CLASSNOTREG)
                {
                    throw new MustBeInstalledException("Moonlight Scalar filter");
                }
                else
                {
                    Trace.WriteLine(comEx.Message, "ERROR");
                    throw comEx;
                }
            }
            
            int hr = graphBuilder.AddFilter(moonlightScalarFilter, "Moonlight Scalar");
            DsError.ThrowExceptionForHR(hr);

            t = Type.GetTypeFromCLSID(ColorSpaceConverterGuid);
            colorConverterFilter = Activator.CreateInstance(t) as IBaseFilter;
            
            hr = graphBuilder.AddFilter(colorConverterFilter, "Color Space Converter");
            DsError.ThrowExceptionForHR(hr);
        }

        /// <summary>
        /// new Point(frameSize) takes X from Width and Y from Height, so a 640 by 480 size becomes
        /// (640, 480).
        /// </summary>
        protected void ConfigureFrameResizer(Size frameSize)
        {
            IMoonlightScalar moonlightScalar = moonlightScalarFilter as IMoonlightScalar;
            int hr = moonlightScalar.put_Resize(new Point(frameSize), 0, true);
            DsError.ThrowExceptionForHR(hr);
        }

        /// <summary>
        /// Inserts the scaler and converter between outputPin and inputPin. The caller keeps
        /// ownership of those two pins; only the four pins taken from the resize filters are
        /// released here. If a connection fails, the exception propagates and the connections
        /// already made stay in place.
        /// </summary>
        protected void ConnectFrameResizer(ref IGraphBuilder graphBuilder, IPin outputPin, IPin inputPin, Size frameSize)
        {
	        // Without the frame resizer's filters there is nothing to connect
            if (moonlightScalarFilter == null || colorConverterFilter == null)
            {
                return; 
            }

	        IPin scalarInputPin = null; 
	        IPin scalarOutputPin = null; 

	        IPin colorInputPin = null; 
	        IPin colorOutputPin = null; 

	        // 1. Camera -> MoonlightScalar
	        scalarInputPin = GetInputPin(moonlightScalarFilter);
	        scalarOutputPin = GetOutputPin(moonlightScalarFilter);
	
	        colorInputPin = GetInputPin(colorConverterFilter); 
	        colorOutputPin = GetOutputPin(colorConverterFilter); 

	        try
	        {
	            // The scaler's input is connected before the resize is set and its output only
	            // afterwards, so the downstream connections are made with the new size already in
	            // place.
	            int hr = graphBuilder.Connect(outputPin, scalarInputPin);
                DsError.ThrowExceptionForHR(hr);

	            // 2. Resize config
	            ConfigureFrameResizer(frameSize);

	            // 3. MoonlightScalar -> ColorConverter
	            hr = graphBuilder.Connect(scalarOutputPin, colorInputPin);
                DsError.ThrowExceptionForHR(hr);
	
	            // 4. ColorConverter -> Capture/Preview
	            hr = graphBuilder.Connect(colorOutputPin, inputPin);
                DsError.ThrowExceptionForHR(hr);
	        }
	        finally
	        {
	            // The filters keep their pins; these references served only to connect them.
	            foreach (IPin pin in new IPin[] { scalarInputPin, scalarOutputPin, colorInputPin, colorOutputPin })
	                if (pin != null)
	                    Marshal.ReleaseComObject(pin);
	        }
        }

        /// <summary>
        /// Looks up the IAMStreamConfig of the device's capture pin, trying the interleaved media
        /// type first and then plain video. It returns null when neither lookup succeeds, so
        /// callers must check; the object comes back untyped.
        /// </summary>
        protected object GetVideoDeviceOutput(ICaptureGraphBuilder2 captureGraphBuilder, IBaseFilter videoDevice)
        {
	        object comObj = null;

	        Guid guidCat = PinCategory.Capture;
	        Guid guidType = MediaType.Interleaved;
        	
	        // Get an object for the "video stream configuration" (IID_IAMStreamConfig)
	        Guid iid = typeof(IAMStreamConfig).GUID;
	        int hr = captureGraphBuilder.FindInterface(guidCat, guidType, videoDevice, iid, out comObj);
	        if (hr != 0)
	        {
		        guidType = MediaType.Video;
		        hr = captureGraphBuilder.FindInterface(guidCat, guidType, videoDevice, iid, out comObj);
		        if (hr != 0)
		        {
			        comObj = null;
		        }
	        }
        	
	        return comObj;
        }

        /// <summary>
        /// The same lookup for audio, with only the audio media type; it gives null when nothing is
        /// found.
        /// </summary>
        protected object GetAudioDeviceOutput(ICaptureGraphBuilder2 captureGraphBuilder, IBaseFilter audioDevice)
        {
	        object comObj = null;

            Guid guidCat = PinCategory.Capture;
	        Guid guidType = MediaType.Audio;

            Guid iid = typeof(IAMStreamConfig).GUID;
            int hr = captureGraphBuilder.FindInterface(guidCat, guidType, audioDevice, iid, out comObj);
            if (hr != 0)
            {
                comObj = null;
            }
	        	
	        return comObj;
        }
        
        /// <summary>
        /// Walks the pins one at a time, and Next returns 0 only while it fetched a pin. Each pin
        /// that is not an input is released at once. The first input pin is returned and owned by
        /// the caller, or null if the filter has none. The enumerator is released on both paths.
        /// </summary>
        protected static IPin GetInputPin(IBaseFilter filter) 
        {
            IEnumPins pinEnum; 
	        filter.EnumPins(out pinEnum); 

	        IPin[] pins = new IPin[1];
	        while(pinEnum.Next(1, pins, IntPtr.Zero) == 0) 
	        { 
		    	PinDirection ePinDirection;
		    	pins[0].QueryDirection(out ePinDirection); 

                if (ePinDirection == PinDirection.Input) 
                {
                    Marshal.ReleaseComObject(pinEnum);
			        return pins[0]; 
                }
                Marshal.ReleaseComObject(pins[0]);
            } 

            Marshal.ReleaseComObject(pinEnum);
            return null; 
        }

        /// <summary>
        /// Mirrors GetInputPin for the first output pin, with the same ownership rules.
        /// </summary>
        protected static IPin GetOutputPin(IBaseFilter filter) 
        {
            IEnumPins pinEnum; 
	        filter.EnumPins(out pinEnum); 
    
	        IPin[] pins = new IPin[1];
	        while(pinEnum.Next(1, pins, IntPtr.Zero) == 0) 
	        { 
                PinDirection ePinDirection; 
		        pins[0].QueryDirection(out ePinDirection); 

                if (ePinDirection == PinDirection.Output) 
		        { 
                    Marshal.ReleaseComObject(pinEnum);
			        return pins[0]; 
                }
                Marshal.ReleaseComObject(pins[0]);
            } 

            Marshal.ReleaseComObject(pinEnum);
            return null; 
        }
        #region Implementation of OutputFormat

        public override void SetOutputFilename(string filename)
        {
            outputFilename = filename; 
        }

        /// <summary>
        /// Sets the flag that records the application supplied video settings.
        /// </summary>
        public override void SetVideoSettings(int bitrate, Size frameSize, double frameRate)
        {
            videoConfigured = true; 

            videoBitrate = bitrate;
            this.frameRate = frameRate; 
            this.frameSize = frameSize; 
        }

        /// <summary>
        /// Sets the matching flag for audio; samplingSize is taken as a short.
        /// </summary>
        public override void SetAudioSettings(int bitrate, int samplingRate, short samplingSize, int channels)
        {
            audioConfigured = true; 
            
            audioBitrate = bitrate; 
            this.samplingRate = samplingRate; 
            this.samplingSize = samplingSize; 
            this.channels = channels; 
        }

        /// <summary>
        /// Two formats are equal when their GetName strings are equal and both derive from this
        /// class; null gives false. With the base GetName, this throws NotImplementedException.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DirectShowOutputFormat))
                return false; 

            DirectShowOutputFormat other = obj as DirectShowOutputFormat; 

            return this.GetName().Equals(other.GetName()); 
        }

        /// <summary>
        /// Returns GetName, so it throws too unless a derived class overrides GetName.
        /// </summary>
        public override string ToString()
        {
            return this.GetName(); 
        }

        /// <summary>
        /// Raise exception if the method is not implemented by an inheriting class. 
        /// </summary>
        public override bool HasAudio()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Raise exception if the method is not implemented by an inheriting class. 
        /// </summary>
        public override bool HasVideo()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Raise exception if the method is not implemented by an inheriting class. 
        /// </summary>
        public override string GetFileExtension()
        {
            throw new NotImplementedException(); 
        }

        /// <summary>
        /// Raise exception if the method is not implemented by an inheriting class. 
        /// </summary>
        public override string GetName()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
