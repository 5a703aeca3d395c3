using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.Business
{
    /// <summary>
    /// Represents an Office presentation saver
    /// </summary>
    public interface IPresentationSaver
    {
        #region Properties
        /// <summary>
        /// Current temporary directory.
        /// </summary>
        DirectoryInfo TemporaryDirectory { get; }

        /// <summary>
        /// Current output directory.
        /// </summary>
        DirectoryInfo OutputDirectory { get; }

        /// <summary>
        /// Synchronization filename.
        /// </summary>
        string SynchronizationFilename { get; }

        /// <summary>
        /// .WMV filename
        /// </summary>
        string CaptureFilename { get; }
        #endregion

        /// <summary>
        /// Persists the recorded slides, events with their int values, medias and metadata grouped
        /// by string key.
        /// </summary>
        void Save(System.Collections.Generic.List<Slide> slides, System.Collections.Generic.IDictionary<Event, int> events, System.Collections.Generic.List<Fenletor.CalvaZa.Core.Model.Media> medias, System.Collections.Generic.IDictionary<string, System.Collections.Generic.List<Fenletor.CalvaZa.Core.Model.Metadata>> metadata);
    }
}
