using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DirectShowLib;
using Fenletor.CalvaZa.DirectShow;
using Fenletor.CalvaZa.DirectShow.Filters;

namespace Fenletor.CalvaZa.Capture.DirectShow
{

	/// <summary>
	/// Provides video and audio devices as DirectShowVideoDevice and DirectShowAudioDevice objects.
	/// </summary>
	public class DirectShowDevicesProvider : IDevicesProvider
	{
		/// <summary>
		/// Device lists are cached after the first successful enumeration and null until then. A
		/// failed enumeration is not cached, so the next call tries again.
		/// </summary>
		private List<IVideoDevice> videoDevices;
		private List<IAudioDevice> audioDevices;
		private FiltersFactory filtersFactory;

		/// <summary>
		/// Creates an DirectShowDevicesProvider instance.
		/// </summary>
		public DirectShowDevicesProvider()
		{
			videoDevices = null;
			audioDevices = null;
			filtersFactory = new FiltersFactory();
		}
		
		/// <summary>
		/// Returns all the video devices installed on the computer as DirectShowVideoDevice objects.
		/// </summary>
		/// <returns>Returns all the video devices installed on the computer as DirectShowVideoDevice objects.</returns>
		public List<IVideoDevice> GetVideoDevices()
		{
			// Returns the cached list; devices plugged in later are not seen by this instance.
			if (videoDevices != null)
				return videoDevices;
			List<Filter> filtersList;
			try {
                Trace.WriteLine("Trying to get video devices list...", "INFO");
				filtersList = filtersFactory.GetFilters(FilterCategory.VideoInputDevice);
			} catch (COMException e) {
				Trace.WriteLine("Unable to get video devices list. " + e.Message, "WARNING");
				Trace.IndentLevel += 4;
				Trace.WriteLine(e);
				Trace.IndentLevel -= 4;
				// A COM failure during enumeration gives an empty list, not an exception.
				return new List<IVideoDevice>();
			}
            Trace.WriteLine("Video devices list count=" + filtersList.Count, "INFO");
            videoDevices = new List<IVideoDevice>(filtersList.Count);

			
			foreach (Filter filter in filtersList)
			{
				try {
					Trace.WriteLine("Add video device =>" + filter.Name + " to video devices list", "INFO");
					videoDevices.Add(new DirectShowVideoDevice(filter));
					Trace.WriteLine("Add video device =>" + filter.Name + " to video devices list done", "INFO");
				} catch (Exception e) when (e is IOException || e is COMException) {
					Trace.WriteLine("Unable to wrap the following video device into a DirectShowVideoDevice: " + filter.Name + ". " + e.Message, "WARNING");
				}
			}
            Trace.WriteLine("Exit GetVideoDevices()", "INFO");
            return videoDevices;
		}
		
		/// <summary>
		/// Returns all the audio devices installed on the computer as DirectShowAudioDevice objects.
		/// </summary>
		/// <returns>Returns all the audio devices installed on the computer as DirectShowAudioDevice objects.</returns>
		public List<IAudioDevice> GetAudioDevices()
		{
            Trace.WriteLine("Enter in GetAudioDevices()", "INFO");
		    if (audioDevices != null)
				return audioDevices;
            List<Filter> filtersList;
			try {
                Trace.WriteLine("Trying to get audio devices list...", "INFO");
				filtersList = filtersFactory.GetFilters(FilterCategory.AudioInputDevice);
			} catch (COMException e) {
				Trace.WriteLine("Unable to get audio devices list. " + e.Message, "WARNING");
				Trace.IndentLevel += 4;
				Trace.WriteLine(e);
				Trace.IndentLevel -= 4;
				return new List<IAudioDevice>();
			}
			// The cache is assigned before filling, so a list is kept even if every device fails
			// to wrap.
			audioDevices = new List<IAudioDevice>(filtersList.Count);
			
			foreach (Filter filter in filtersList)
			{
				try {
                    Trace.WriteLine("GetAudioDevices add " + filter.Name, "INFO");
					audioDevices.Add(new DirectShowAudioDevice(filter));
				} catch (Exception e) when (e is IOException || e is COMException) {
					Trace.WriteLine("Unable to wrap the following audio device into a DirectShowVideoDevice: " + filter.Name + ". " + e.Message, "WARNING");
				}
			}
            Trace.WriteLine("Exit GetAudioDevices()", "INFO");
            return audioDevices;
		}
		
		/// <summary>
		/// Returns the default video device installed on the computer as a DirectShowVideoDevice object.
		/// </summary>
		/// <returns>Returns the default video device installed on the computer as a DirectShowVideoDevice object.</returns>
		public IVideoDevice GetDefaultVideoDevice()
		{
			// The first cached device is the default. With no cache, it enumerates again and
			// returns the first device that wraps, without filling the cache.
			if (videoDevices != null && videoDevices.Count > 0)
				return videoDevices[0];
            Trace.WriteLine("Trying to get default video device...", "INFO");
			// COM errors from this enumeration are not caught here, unlike in GetVideoDevices.
			List<Filter> filtersList = filtersFactory.GetFilters(FilterCategory.VideoInputDevice);
            Trace.WriteLine("GetDefaultVideoDevice collection Count" + filtersList.Count, "INFO");
            if (filtersList.Count > 0) {
				foreach (Filter filter in filtersList)
				{
					try {
                        Trace.WriteLine("GetDefaultVideoDevice DirectShowVideoDevice=" + filter, "ERROR");
						return new DirectShowVideoDevice(filter);
					} catch (Exception e) when (e is IOException || e is COMException) {
						Trace.WriteLine("Unable to wrap the following video device into a DirectShowVideoDevice: " + filter.Name + ". " + e.Message, "WARNING");
					}
				}
			}
            Trace.WriteLine("GetDefaultVideoDevice NoVideoDeviceException ", "ERROR");
            // Reached both when no device exists and when none of them could be wrapped.
            throw new NoVideoDeviceException();
		}

		/// <summary>
		/// Returns the default audio device installed on the computer as a DirectShowAudioDevice object.
		/// </summary>
		/// <returns>Returns the default audio device installed on the computer as a DirectShowAudioDevice object.</returns>
		public IAudioDevice GetDefaultAudioDevice()
		{
			// Same rule as the video default: the first cached device, or else the first device
			// that wraps.
			if (audioDevices != null && audioDevices.Count > 0)
				return audioDevices[0];
            Trace.WriteLine("Trying to get default audio device...", "INFO");
			List<Filter> filtersList = filtersFactory.GetFilters(FilterCategory.AudioInputDevice);
            if (filtersList.Count > 0) {
				foreach (Filter filter in filtersList)
				{
					try {
						return new DirectShowAudioDevice(filter);
					} catch (Exception e) when (e is IOException || e is COMException) {
						Trace.WriteLine("Unable to wrap the following audio device into a DirectShowAudioDevice: " + filter.Name + ". " + e.Message, "WARNING");
					}
				}
			}
			throw new NoAudioDeviceException();
		}
		
		/// <summary>
		/// Returns the video device which is defined by the identifier passed as a parameter.
		/// </summary>
		/// <param name="identifier">The identifier of the video device, it corresponds to the Device Path and has the form @device:pnp:\\?\pci#ven_1002&amp;dev_4c59#4&amp;3542c059&amp;0&amp;0010#{860bb310-5d01-11d0-bd3b-00a0c911ce86}\{b91520e3-ef89-4820-9504-5612c6ab1c70}</param>
		/// <returns>Returns the video device which is defined by the identifier passed as a parameter.</returns>
		public IVideoDevice GetVideoDevice(object identifier)
		{
			// The identifier is the DirectShow device path string; null and empty are rejected
			// before any lookup.
			if (identifier != null)
                Trace.WriteLine("Trying to get video device: " + identifier, "INFO");
			else Trace.WriteLine("Trying to get video device: null.", "INFO");
			if (identifier == null)
				throw new DeviceNotFoundException("The device 'null' cannot be found.", DeviceType.VideoDevice);
			// A non-string identifier makes the as-cast null, so reading Length throws
			// NullReferenceException, not DeviceNotFoundException.
			if ((identifier as string).Length == 0)
				throw new DeviceNotFoundException("The device '' cannot be found.", DeviceType.VideoDevice);
            Filter dshowFilter = null;
			// Maps lookup failures to device errors: an empty category means no video device at
			// all, a missing path means the device was not found, and load or COM failures mean
			// the device could not be loaded.
			try {
                dshowFilter = new Filter(FilterCategory.VideoInputDevice, identifier as string);
			} catch (EmptyCategoryException filterException) {
				throw new NoVideoDeviceException(filterException.Message, filterException);
			} catch (FileNotFoundException filterException) {
				throw new DeviceNotFoundException(filterException.Message, DeviceType.VideoDevice, filterException);
			} catch (DirectoryNotFoundException filterException) {
				throw new DeviceNotFoundException(filterException.Message, DeviceType.VideoDevice, filterException);
			} catch (FileLoadException filterException) {
				throw new DeviceLoadException(filterException.Message, filterException);
			} catch (COMException filterException) {
				throw new DeviceLoadException(filterException.Message, filterException);
			}
			
			// An IOException while wrapping the filter is also reported as the device not being
			// found.
			try {
                return new DirectShowVideoDevice(dshowFilter);
			} catch (IOException e) {
				throw new DeviceNotFoundException(e.Message, DeviceType.VideoDevice, e);
			}
		}

		/// <summary>
		/// Returns the audio device which is defined by the identifier passed as a parameter.
		/// </summary>
		/// <param name="identifier">The identifier of the audio device, it corresponds to the Device Path and has the form @device:sw:{860BB310-5D01-11D0-BD3B-00A0C911CE86}\Wave:{47EDD3BA-F17D-4C29-AE97-0339F71C73B2}</param>
		/// <returns>Returns the audio device which is defined by the identifier passed as a parameter.</returns>
		public IAudioDevice GetAudioDevice(object identifier)
		{
            // Mirrors GetVideoDevice for the audio input category, with the same exception
            // mapping.
            if (identifier != null)
                Trace.WriteLine("Trying to get audio device: " + identifier, "INFO");
            else Trace.WriteLine("Trying to get audio device: null.", "INFO");
            if (identifier == null)
				throw new DeviceNotFoundException("Identifier cannot be null.", DeviceType.AudioDevice);
			// As with video, a non-string identifier fails on the cast rather than with a device
			// error.
			if ((identifier as string).Length == 0)
				throw new DeviceNotFoundException("Identifier cannot be an empty string.", DeviceType.AudioDevice);
            Filter dshowFilter = null;
			try {
                dshowFilter = new Filter(FilterCategory.AudioInputDevice, identifier as string);
                Trace.WriteLine("GetAudioDevice: " + identifier, "INFO");
            } catch (EmptyCategoryException filterException) {
				throw new NoAudioDeviceException(filterException.Message, filterException);
			} catch (DirectoryNotFoundException filterException) {
				throw new DeviceNotFoundException(filterException.Message, DeviceType.AudioDevice, filterException);
			} catch (FileNotFoundException filterException) {
				throw new DeviceNotFoundException(filterException.Message, DeviceType.AudioDevice, filterException);
			} catch (FileLoadException filterException) {
				throw new DeviceLoadException(filterException.Message, filterException);
			} catch (COMException filterException) {
				throw new DeviceLoadException(filterException.Message, filterException);
			}
			
			try {
                return new DirectShowAudioDevice(dshowFilter);
			} catch (IOException e) {
				throw new DeviceNotFoundException(e.Message, DeviceType.AudioDevice, e);
			}

		}
		
	}


}
