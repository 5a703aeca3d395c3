/*
 * Chooses a metadata editor by the output format's file extension: one ending in wmv or wma gets a
 * WmvMetadataEditor on the file, and any other extension throws NoMetadataEditorException.
 */
using Fenletor.CalvaZa.Capture.Format;

namespace Fenletor.CalvaZa.Core.Capture.Metadata
{
    public class MetadataEditorFactory {
        public MetadataEditor GetMetadataEditor(OutputFormat format, string filename)
        {
            if (format.GetFileExtension().EndsWith("wmv")
                || format.GetFileExtension().EndsWith("wma"))
            {
                return new WmvMetadataEditor(filename);
            }
            else
            {
                throw new NoMetadataEditorException();
            }
        }
    }
}
