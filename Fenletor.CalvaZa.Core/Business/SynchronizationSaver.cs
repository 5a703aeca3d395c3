/*
 * Serializes a presentation's slides, timecode events, media list, metadata sections and a version
 * marker into five XML files in a temporary directory. Save opens one new file per document and
 * passes the stream to a helper. Each helper fills the matching Xml document type and writes it
 * without indentation. The directories and filenames are held in properties with protected
 * setters, and derived savers such as ExportSaver reuse the same helpers with different inputs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Fenletor.CalvaZa.Core.Business.Xml;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.Model;
using Fenletor.CalvaZa.Core.Utils;
using Color = System.Windows.Media.Color;

namespace Fenletor.CalvaZa.Core.Business
{
    public class SynchronizationSaver : IPresentationSaver
    {
        #region Constructors

        /// <summary>
        /// Stores the paths and names as given without checking that the directories exist; if the
        /// temporary directory is missing, Save fails when it opens the first file.
        /// </summary>
        public SynchronizationSaver(DirectoryInfo temporaryDirectory, DirectoryInfo outputDirectory, string syncFilename,
                                    string captureFilename)
        {
            TemporaryDirectory = temporaryDirectory;
            OutputDirectory = outputDirectory;

            SynchronizationFilename = syncFilename;
            CaptureFilename = captureFilename;
        }

        #endregion

        #region Properties

        public DirectoryInfo TemporaryDirectory { get; protected set; }
        public DirectoryInfo OutputDirectory { get; protected set; }
        public string SynchronizationFilename { get; protected set; }
        public string CaptureFilename { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each file gets its own using block, so each stream is closed before the next one opens.
        /// With CreateNew, any existing file with one of these names throws IOException, and files
        /// written before it stay on disk. The helpers' true/false results are not checked here, so
        /// a failed serialization is not reported to the caller.
        /// </summary>
        public virtual void Save(List<Slide> slides, IDictionary<Event, int> events, List<Model.Media> medias, IDictionary<string, List<Metadata>> metadata)
        {
            // Generates the slides.xml
            using (FileStream stream = new  FileStream(Path.Combine(TemporaryDirectory.ToString(), "slides.xml"),
                                                     FileMode.CreateNew))
                SaveSlidesXml(slides, stream);

            // Generates the timecodes.xml
            using (FileStream stream = new  FileStream(Path.Combine(TemporaryDirectory.ToString(), "timecodes.xml"),
                                                     FileMode.CreateNew))
                SaveTimecodesXml(events, stream);

            // Generates the medias.xml
            using (FileStream stream = new  FileStream(Path.Combine(TemporaryDirectory.ToString(), "medias.xml"),
                                                     FileMode.CreateNew))
                SaveMediasXml(medias, stream);

            // Generates the metadata.xml
            using (FileStream stream = new  FileStream(Path.Combine(TemporaryDirectory.ToString(), "metadata.xml"),
                                                     FileMode.CreateNew))
                SaveMetadataXml(metadata, stream);

            // Generates the version.xml

            using (FileStream stream = new  FileStream(Path.Combine(TemporaryDirectory.ToString(), "version.xml"),
                                                     FileMode.CreateNew))
                SaveVersionXml(stream);
        }

        /// <summary>
        /// Adds the slides in list order and then serializes them. Returns false only when the
        /// writer raises XmlException; other exceptions propagate, and a null list throws before
        /// anything is written.
        /// </summary>
        protected bool SaveSlidesXml(List<Slide> slides, Stream file)
        {
            XmlSlidesDocument xmlDoc = new XmlSlidesDocument();
            slides.ForEach(s => xmlDoc.AddSlide(s));

            try
            {
                var xmlSettings = new XmlWriterSettings { Indent = false };
                var writer = XmlWriter.Create(file, xmlSettings);
                xmlDoc.Save(writer);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Each key/value pair becomes one AddEvent call, in the dictionary's enumeration order, so
        /// passing a SortedDictionary yields the events in key order.
        /// </summary>
        protected bool SaveTimecodesXml(IDictionary<Event, int> events, Stream file)
        {
            XmlTimecodesDocument xmlDoc = new XmlTimecodesDocument();
            foreach (var keyValuePair in events)
            {
                xmlDoc.AddEvent(keyValuePair.Key, keyValuePair.Value);
            }

            try
            {
                var xmlSettings = new XmlWriterSettings { Indent = false };
                var writer = XmlWriter.Create(file, xmlSettings);
                xmlDoc.Save(writer);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Follows the slide writer's pattern, with one AddMedia per item and then a non-indented
        /// write; an empty list still goes through Save.
        /// </summary>
        protected bool SaveMediasXml(List<Model.Media> medias, Stream file)
        {
            Business.Xml.XmlMediasDocument xmlDoc = new Fenletor.CalvaZa.Core.Business.Xml.XmlMediasDocument();
            medias.ForEach(m => xmlDoc.AddMedia(m));

            try
            {
                var xmlSettings = new XmlWriterSettings { Indent = false };
                var writer = XmlWriter.Create(file, xmlSettings);
                xmlDoc.Save(writer);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Each key is passed together with its list to AddSection, one call per dictionary entry.
        /// </summary>
        protected bool SaveMetadataXml(IDictionary<string, List<Metadata>> metadata, Stream file)
        {
            Business.Xml.XmlMetadataDocument xmlDoc = new Fenletor.CalvaZa.Core.Business.Xml.XmlMetadataDocument();
            foreach (var keyValuePair in metadata)
            {
                xmlDoc.AddSection(keyValuePair.Key, keyValuePair.Value);
            }

            try
            {
                var xmlSettings = new XmlWriterSettings { Indent = false };
                var writer = XmlWriter.Create(file, xmlSettings);
                xmlDoc.Save(writer);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the other writers, this saves straight to the stream with no XmlWriter settings
        /// and no XmlException handling, so any failure reaches the caller.
        /// </summary>
        protected void SaveVersionXml(Stream stream)
        {
            XmlVersionDocument xmlDoc = new XmlVersionDocument();
            xmlDoc.Save(stream);
        }
        #endregion
    }
}
