using System;
using System.Diagnostics;
using System.IO;

namespace Fenletor.CalvaZa.Core.VideoEditing
{
    /// <summary>
    /// Moves the metadata (the moov atom) of an MP4 file in front of its media data (the mdat
    /// atom), so that players can start reading the file before its end.
    /// </summary>
    public class Mp4MetadatasOrganizer
    {
        /// <summary>
        /// Writes destination from source with the moov atom first, the chunk offsets of its
        /// tracks moved by the size of the moov atom. A file whose moov atom is already before
        /// its media data is copied as it is. The source is deleted when deleteSource is true.
        /// </summary>
        public bool moveMetaDataMp4(string source, string destination, bool deleteSource)
        {
            Trace.WriteLine("#in# Mp4MetadatasOrganizer=>moveMetaDataMp4 source=" + source, "INFO");
            byte[] data = System.IO.File.ReadAllBytes(source);
            long moovStart = -1, moovSize = 0, mdatStart = -1;
            long position = 0;
            // Top level atoms: 4 bytes size, 4 bytes type; a size of 1 gives a 64-bit size after
            // the type, a size of 0 runs to the end of the file.
            while (position + 8 <= data.Length)
            {
                long size = ReadUInt32(data, position);
                string type = System.Text.Encoding.ASCII.GetString(data, (int)position + 4, 4);
                if (size == 1)
                    size = (long)ReadUInt64(data, position + 8);
                else if (size == 0)
                    size = data.Length - position;
                if (size < 8)
                    break;
                if (type == "moov") { moovStart = position; moovSize = size; }
                else if (type == "mdat" && mdatStart < 0) mdatStart = position;
                position += size;
            }
            if (moovStart < 0 || mdatStart < 0)
            {
                Trace.WriteLine("## Mp4MetadatasOrganizer=>moveMetaDataMp4 no moov or mdat atom in " + source, "ERROR");
                return false;
            }

            using (FileStream output = new FileStream(destination, FileMode.Create))
            {
                if (moovStart < mdatStart)
                {
                    output.Write(data, 0, data.Length);
                }
                else
                {
                    byte[] moov = new byte[moovSize];
                    Array.Copy(data, moovStart, moov, 0, moovSize);
                    PatchChunkOffsets(moov, 8, moovSize, moovSize);
                    // Everything before the media data, then the moov atom, then the rest
                    // without the moov atom.
                    output.Write(data, 0, (int)mdatStart);
                    output.Write(moov, 0, moov.Length);
                    output.Write(data, (int)mdatStart, (int)(moovStart - mdatStart));
                    output.Write(data, (int)(moovStart + moovSize), (int)(data.Length - moovStart - moovSize));
                }
            }
            if (deleteSource)
                System.IO.File.Delete(source);
            Trace.WriteLine("#out# Mp4MetadatasOrganizer=>moveMetaDataMp4", "INFO");
            return true;
        }

        /// <summary>
        /// Adds shift to every chunk offset (stco and co64 atoms) found in the container atoms
        /// between start and end.
        /// </summary>
        private static void PatchChunkOffsets(byte[] atom, long start, long end, long shift)
        {
            long position = start;
            while (position + 8 <= end)
            {
                long size = ReadUInt32(atom, position);
                string type = System.Text.Encoding.ASCII.GetString(atom, (int)position + 4, 4);
                if (size < 8 || position + size > end)
                    return;
                if (type == "trak" || type == "mdia" || type == "minf" || type == "stbl")
                {
                    PatchChunkOffsets(atom, position + 8, position + size, shift);
                }
                else if (type == "stco" || type == "co64")
                {
                    // Version and flags (4 bytes), then the number of entries.
                    long count = ReadUInt32(atom, position + 12);
                    int entrySize = (type == "stco") ? 4 : 8;
                    for (long i = 0; i < count; i++)
                    {
                        long entry = position + 16 + i * entrySize;
                        if (type == "stco")
                            WriteUInt32(atom, entry, (uint)(ReadUInt32(atom, entry) + shift));
                        else
                            WriteUInt64(atom, entry, ReadUInt64(atom, entry) + (ulong)shift);
                    }
                }
                position += size;
            }
        }

        private static long ReadUInt32(byte[] data, long offset)
        {
            return ((long)data[offset] << 24) | ((long)data[offset + 1] << 16) | ((long)data[offset + 2] << 8) | data[offset + 3];
        }

        private static ulong ReadUInt64(byte[] data, long offset)
        {
            return ((ulong)ReadUInt32(data, offset) << 32) | (ulong)ReadUInt32(data, offset + 4);
        }

        private static void WriteUInt32(byte[] data, long offset, uint value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }

        private static void WriteUInt64(byte[] data, long offset, ulong value)
        {
            WriteUInt32(data, offset, (uint)(value >> 32));
            WriteUInt32(data, offset + 4, (uint)value);
        }
    }
}
