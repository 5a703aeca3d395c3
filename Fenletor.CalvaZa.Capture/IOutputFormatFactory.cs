using System.Collections.Generic;
using Fenletor.CalvaZa.Capture.Format;

namespace Fenletor.CalvaZa.Capture
{
    /// <summary>
    /// Gives the output formats a capture can record to.
    /// </summary>
    public interface IOutputFormatFactory
    {
        IEnumerable<OutputFormat> GetOutputFormats();

        /// <summary>
        /// Returns the format of this name, or null when there is none.
        /// </summary>
        OutputFormat GetOutputFormat(string name);
        OutputFormat GetDefaultVideoFormat();
        OutputFormat GetDefaultAudioFormat();
    }
}
