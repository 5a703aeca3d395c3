using System;

namespace Fenletor.CalvaZa.Core.VideoEditing
{
    /// <summary>
    /// Thrown when an ffmpeg process ends with an error.
    /// </summary>
    public class FFmpegException : Exception
    {
        public FFmpegException(string message) : base(message) { }
    }
}
