using System;
using System.IO;
using System.IO.Compression;

namespace SelveLix.Zip
{
    /// <summary>
    /// A zip archive being written. The archive format itself is handled by
    /// System.IO.Compression.
    /// </summary>
    public class ZipFile : IDisposable
    {
        private ZipArchive archive;

        /// <summary>
        /// The compression of the entries added next; Default unless set.
        /// </summary>
        public CompressionLevel CompressionLevel { get; set; }

        public ZipEntryCollection Entries { get; private set; }

        /// <summary>
        /// Creates the archive, replacing any file of that name.
        /// </summary>
        public ZipFile(string fileName)
        {
            archive = new ZipArchive(new FileStream(fileName, FileMode.Create), ZipArchiveMode.Create);
            CompressionLevel = CompressionLevel.Default;
            Entries = new ZipEntryCollection();
        }

        /// <summary>
        /// Adds the file under entryName, a path with '/' separators.
        /// </summary>
        public ZipEntry Add(string fileName, string entryName)
        {
            System.IO.Compression.CompressionLevel level =
                CompressionLevel == CompressionLevel.None ? System.IO.Compression.CompressionLevel.NoCompression
                : CompressionLevel == CompressionLevel.Fastest ? System.IO.Compression.CompressionLevel.Fastest
                : System.IO.Compression.CompressionLevel.Optimal;
            using (Stream input = System.IO.File.OpenRead(fileName))
            using (Stream output = archive.CreateEntry(entryName, level).Open())
            {
                input.CopyTo(output);
            }
            ZipEntry entry = new ZipEntry(entryName, CompressionLevel == CompressionLevel.None ? CompressionMethod.Stored : CompressionMethod.Deflated);
            Entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// Writes the central directory and closes the file.
        /// </summary>
        public void Dispose()
        {
            if (archive != null)
                archive.Dispose();
            archive = null;
        }
    }
}
