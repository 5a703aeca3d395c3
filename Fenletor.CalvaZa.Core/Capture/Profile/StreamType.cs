namespace Fenletor.CalvaZa.Core.Capture.Profile
{
    /// <summary>
    /// Codec Description for the specified stream
    /// </summary>
    [System.Serializable]
    public enum StreamType
    {
        /// <summary>
        /// The XmlEnum text is what is written to XML, so changing it breaks profiles already
        /// saved.
        /// </summary>
        [System.Xml.Serialization.XmlEnum("Video")]
        Video = 0,

        [System.Xml.Serialization.XmlEnum("Audio")]
        Audio = 1,
    }
}
