using System;
using System.Collections.Generic;

namespace Fenletor.Media.Edition
{
    /// <summary>
    /// Maps the stream numbers of each joined file onto those of the output, which takes the
    /// streams of the first file: the n-th stream of a file goes to the n-th output stream.
    /// </summary>
    public class AsfStreamMapper
    {
        private List<short[]> files;

        public AsfStreamMapper(int fileCount)
        {
            files = new List<short[]>(fileCount);
        }

        /// <summary>
        /// Adds the stream numbers of the next file; the file added last is the one being read.
        /// </summary>
        public void AddStreams(short[] streamNumbers)
        {
            files.Add(streamNumbers);
        }

        /// <summary>
        /// Gives the output stream number of a stream of the file being read.
        /// </summary>
        public short Map(short streamNumber)
        {
            int index = Array.IndexOf(files[files.Count - 1], streamNumber);
            if (index < 0 || index >= files[0].Length)
                throw new ArgumentException("The stream " + streamNumber + " has no stream in the output.");
            return files[0][index];
        }
    }
}
