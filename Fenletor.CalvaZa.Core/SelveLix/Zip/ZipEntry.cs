namespace SelveLix.Zip
{
    /// <summary>
    /// An entry of a zip archive: its name in the archive and how it is stored.
    /// </summary>
    public class ZipEntry
    {
        public string Name { get; set; }

        public CompressionMethod Method { get; set; }

        public ZipEntry(string name, CompressionMethod method)
        {
            Name = name;
            Method = method;
        }
    }
}
