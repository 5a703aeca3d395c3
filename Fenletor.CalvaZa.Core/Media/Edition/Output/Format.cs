namespace Fenletor.CalvaZa.Core.Media.Edition.Output
{
    /// <summary>
    /// An output file format of the recorded media, e.g. ("mp4", "video", "MPEG-4 video").
    /// </summary>
    public class Format
    {
        public string extension;
        public string type;
        public string description;

        /// <summary>
        /// XmlSerializer needs this; the settings keep the chosen formats.
        /// </summary>
        public Format()
        {
        }

        public Format(string extension, string type, string description)
        {
            this.extension = extension;
            this.type = type;
            this.description = description;
        }
    }
}
