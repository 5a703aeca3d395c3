using System.Drawing.Imaging;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// An image of a slide, saved in the images folder of the synchronization file.
    /// </summary>
    public class SlideImage
    {
        public int Identifier { get; set; }

        public ImageFormat Format { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Path of the image file from the root of the synchronization file, e.g. images\1.png.
        /// </summary>
        public string RelativePath { get; set; }

        public string ChecksumEngine { get; set; }

        public string ChecksumValue { get; set; }
    }
}
