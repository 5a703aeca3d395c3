using System;

namespace Fenletor.CalvaZa.Core.Capture.Metadata
{
    /// <summary>
    /// Thrown when no metadata editor exists for the format of a media file.
    /// </summary>
    public class NoMetadataEditorException : Exception
    {
        public NoMetadataEditorException() : base() { }
    }
}
