/*
 * Writes an export package into the temporary directory using the same file-writing helpers as the
 * synchronization saver, but leaves timing and media data out. Slides and metadata come from the
 * caller. timecodes.xml and medias.xml are written from empty collections, and version.xml is
 * produced as in the base class.
 */
using System.Collections.Generic;
using System.IO;
using Fenletor.CalvaZa.Core.Business.Xml;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.Model;

namespace Fenletor.CalvaZa.Core.Business
{
    public class ExportSaver : SynchronizationSaver
    {
        #region Constructors

        public ExportSaver(DirectoryInfo temporaryDirectory, DirectoryInfo outputDirectory, string syncFilename, string captureFilename) 
            : base(temporaryDirectory, outputDirectory, syncFilename, captureFilename){ }

        #endregion
        
        #region Methods

        /// <summary>
        /// Writes the same five files in the same order as the base Save, but never reads the
        /// events and medias arguments, so the export always carries empty timecode and media
        /// documents. Each FileStream uses FileMode.CreateNew, so an existing file with the same
        /// name throws IOException and stops the files after it.
        /// </summary>
        public override void Save(List<Slide> slides, IDictionary<Event, int> events, List<Model.Media> medias, IDictionary<string, List<Metadata>> metadata)
        {
            // Generates the slides.xml
            using (FileStream stream = new  FileStream(Path.Combine(TemporaryDirectory.ToString(), "slides.xml"),
                                                     FileMode.CreateNew))
                SaveSlidesXml(slides, stream);

            // Generates the timecodes.xml empty
            using (FileStream stream = new FileStream(Path.Combine(TemporaryDirectory.ToString(), "timecodes.xml"),
                                                     FileMode.CreateNew))
                SaveTimecodesXml(new SortedDictionary<Event, int>(), stream);

            // Generates the medias.xml empty
            using (FileStream stream = new FileStream(Path.Combine(TemporaryDirectory.ToString(), "medias.xml"),
                                                     FileMode.CreateNew))
                SaveMediasXml(new List<Model.Media>(), stream);

            // Generates the metadata.xml
            using (FileStream stream = new  FileStream(Path.Combine(TemporaryDirectory.ToString(), "metadata.xml"),
                                                     FileMode.CreateNew))
                SaveMetadataXml(metadata, stream);

            // Generates the version.xml
            
            using (FileStream stream = new  FileStream(Path.Combine(TemporaryDirectory.ToString(), "version.xml"),
                                                     FileMode.CreateNew))
                SaveVersionXml(stream);
        }
        #endregion
    }
}
