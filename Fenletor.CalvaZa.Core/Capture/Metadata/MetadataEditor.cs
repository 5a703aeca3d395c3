/*
 * Keeps a media file's path with an editable title, encoder and creation date for subclasses to
 * write out in Save. Duration has no setter here, so only a subclass can change it.
 */
using System;

namespace Fenletor.CalvaZa.Core.Capture.Metadata
{
    public abstract class MetadataEditor
    {
        protected String file;
        protected String title;
        protected DateTime date;
        protected String encodedBy;
        protected double duration;

        public abstract void Save();

        public String Title
        {
            get { return title; }
            set { title = value; }
        }

        public String EncodedBy
        {
            get { return encodedBy; }
            set { encodedBy = value; }
        }

        public DateTime CreationDate
        {
            get { return date; }
            set { date = value; }
        }
        public double Duration
        {
            get { return duration; }
        }

        /// <summary>
        /// Only stores the path. Nothing is read from the file here, so the other fields keep their
        /// default values at this point.
        /// </summary>
        public MetadataEditor(String filename)
        {
            this.file = filename;
        }
    }
}
