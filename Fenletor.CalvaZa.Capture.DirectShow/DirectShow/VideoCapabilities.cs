using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// What a video capture pin offers, read from its stream configuration.
    /// </summary>
    public class VideoCapabilities
    {
        private Size[] inputSizes;

        /// <summary>
        /// Reads the input size of every capability the pin reports.
        /// </summary>
        public VideoCapabilities(IAMStreamConfig streamConfig)
        {
            int count, size;
            int hr = streamConfig.GetNumberOfCapabilities(out count, out size);
            DsError.ThrowExceptionForHR(hr);

            List<Size> sizes = new List<Size>();
            IntPtr caps = Marshal.AllocCoTaskMem(size);
            try
            {
                for (int i = 0; i < count; i++)
                {
                    AMMediaType mediaType;
                    hr = streamConfig.GetStreamCaps(i, out mediaType, caps);
                    DsError.ThrowExceptionForHR(hr);
                    DsUtils.FreeAMMediaType(mediaType);
                    VideoStreamConfigCaps videoCaps = (VideoStreamConfigCaps) Marshal.PtrToStructure(caps, typeof(VideoStreamConfigCaps));
                    if (!sizes.Contains(videoCaps.InputSize))
                        sizes.Add(videoCaps.InputSize);
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(caps);
            }
            // Ascending by height, then by width: the last size is the largest, and the first size
            // at least as tall as a wanted height is the closest to it.
            sizes.Sort(delegate(Size a, Size b)
            {
                return (a.Height != b.Height) ? a.Height.CompareTo(b.Height) : a.Width.CompareTo(b.Width);
            });
            this.inputSizes = sizes.ToArray();
        }

        /// <summary>
        /// The distinct input sizes, sorted in ascending order (by height, then by width).
        /// </summary>
        public Size[] InputSizes
        {
            get { return this.inputSizes; }
        }
    }
}
