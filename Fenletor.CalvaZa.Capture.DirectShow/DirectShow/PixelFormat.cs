using System;
using DirectShowLib;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// An uncompressed video format: its DirectShow subtype, the FourCC written to the bitmap
    /// header's Compression (0 for RGB) and its bits per pixel.
    /// </summary>
    public class PixelFormat
    {
        public static readonly PixelFormat RGB24 = new PixelFormat(MediaSubType.RGB24, 0, 24);

        private Guid format;
        private int fourCC;
        private int bitsPerPixel;

        public PixelFormat(Guid subtype, int fourCC, int bpp)
        {
            this.format = subtype;
            this.fourCC = fourCC;
            this.bitsPerPixel = bpp;
        }

        public Guid Format
        {
            get { return this.format; }
        }

        public int FourCC
        {
            get { return this.fourCC; }
        }

        public int BitsPerPixel
        {
            get { return this.bitsPerPixel; }
        }
    }
}
