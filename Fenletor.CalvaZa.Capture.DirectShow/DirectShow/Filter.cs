using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// A DirectShow device of a filter category, known by its friendly name and by the display
    /// name of its moniker. The stream configuration of its capture pin is given by the graph that
    /// uses the device; the settings are read and written through it.
    /// </summary>
    public class Filter
    {
        private string name;
        private string monikerString;
        private IAMStreamConfig streamConfig;

        /// <summary>
        /// Finds the device of the category whose moniker has the given display name.
        /// </summary>
        /// <exception cref="EmptyCategoryException">The category has no device at all.</exception>
        /// <exception cref="FileNotFoundException">No device of the category has this moniker.</exception>
        public Filter(Guid category, string moniker)
        {
            DsDevice[] devices = DsDevice.GetDevicesOfCat(category);
            if (devices.Length == 0)
                throw new EmptyCategoryException("No device is installed in the category " + category + ".");
            foreach (DsDevice device in devices)
            {
                if (this.monikerString == null && device.DevicePath == moniker)
                {
                    this.name = device.Name;
                    this.monikerString = device.DevicePath;
                }
                device.Dispose();
            }
            if (this.monikerString == null)
                throw new FileNotFoundException("The device '" + moniker + "' cannot be found.", moniker);
        }

        internal Filter(DsDevice device)
        {
            this.name = device.Name;
            this.monikerString = device.DevicePath;
        }

        /// <summary>
        /// The friendly name of the device, as the device settings show it.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// The display name of the device's moniker, e.g. @device:pnp:\\?\usb#...; it identifies the
        /// device in the settings and binds it with Marshal.BindToMoniker.
        /// </summary>
        public string MonikerString
        {
            get { return this.monikerString; }
        }

        public IAMStreamConfig StreamConfig
        {
            get { return this.streamConfig; }
            set { this.streamConfig = value; }
        }

        /// <summary>
        /// Reads a field of the current video format (VIDEOINFOHEADER), e.g. "AvgTimePerFrame"
        /// (long, 100-ns units) or "BmiHeader" (BitmapInfoHeader).
        /// </summary>
        public object GetStreamConfigSetting(string field)
        {
            AMMediaType mediaType = GetFormat();
            try
            {
                object format = Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                return GetFormatField(field).GetValue(format);
            }
            finally
            {
                DsUtils.FreeAMMediaType(mediaType);
            }
        }

        /// <summary>
        /// Changes a field of the current video format and gives the format back to the pin.
        /// Returns the value the pin then reports, which is the value it accepted.
        /// </summary>
        public object SetStreamConfigSetting(string field, object value)
        {
            AMMediaType mediaType = GetFormat();
            try
            {
                object format = Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                GetFormatField(field).SetValue(format, value);
                Marshal.StructureToPtr(format, mediaType.formatPtr, false);
                int hr = this.streamConfig.SetFormat(mediaType);
                DsError.ThrowExceptionForHR(hr);
            }
            finally
            {
                DsUtils.FreeAMMediaType(mediaType);
            }
            return GetStreamConfigSetting(field);
        }

        private AMMediaType GetFormat()
        {
            AMMediaType mediaType;
            int hr = this.streamConfig.GetFormat(out mediaType);
            DsError.ThrowExceptionForHR(hr);
            if (mediaType.formatType != FormatType.VideoInfo || mediaType.formatPtr == IntPtr.Zero)
            {
                DsUtils.FreeAMMediaType(mediaType);
                throw new NotSupportedException("The format of the device '" + this.name + "' has no video information header.");
            }
            return mediaType;
        }

        private static FieldInfo GetFormatField(string field)
        {
            FieldInfo fieldInfo = typeof(VideoInfoHeader).GetField(field);
            if (fieldInfo == null)
                throw new ArgumentException("The video format has no setting named '" + field + "'.", "field");
            return fieldInfo;
        }

        /// <summary>
        /// The friendly name: the device lists show it, and FFmpeg's dshow input takes it as the
        /// device name (video="..." / audio="...").
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }
    }
}
