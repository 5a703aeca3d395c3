 namespace Fenletor.CalvaZa.Core.Model
{
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using Fenletor.CalvaZa.Core;

    /// <summary>
    /// Describes one recorded file: its checksum, recording date, duration in milliseconds, stream
    /// descriptions and capture profile name. The profile constructor fills every member. The file
    /// constructor sets only File and Date.
    /// </summary>
    public class Media
    {
        #region Fields (7)

        private string _file;
        private string _checksum;
        private HashAlgorithm _checksumEngine;
        private DateTime _recordingDate;
        private double _duration;
        private List<Stream> _streams;
        private string _profile;

        #endregion Fields

        #region Properties (7)

        /// <summary>
        /// Gets or sets the file.
        /// </summary>
        /// <value>The file.</value>
        public string File
        {
            get { return _file; }
            set { _file = value; }
        }

        /// <summary>
        /// Gets or sets the checksum.
        /// </summary>
        /// <value>The checksum.</value>
        public string Checksum
        {
            get { return _checksum; }
            set { _checksum = value; }
        }

        /// <summary>
        /// Gets the checksum engine.
        /// </summary>
        /// <value>The checksum engine.</value>
        public HashAlgorithm ChecksumEngine
        {
            // Returns the same SHA1 instance every time. It is null when the media was built from
            // a file path.
            get { return _checksumEngine; }
        }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date
        {
            get { return _recordingDate; }
            set { _recordingDate = value; }
        }

        /// <summary>
        /// Gets or sets the duration of the media
        /// </summary>
        /// <value>The duration, in milliseconds.</value>
        public double Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// Gets the streams of this media.
        /// </summary>
        /// <value>The streams.</value>
        public List<Stream> Streams
        {
            // Returns the live list, so adding or removing items changes this media. It is null
            // when the media was built from a file path.
            get { return _streams; }
        }

        /// <summary>
        /// Gets the name of the profile.
        /// </summary>
        /// <value>The name of the profile.</value>
        public String ProfileName
        {
            get { return _profile; }
        }

        #endregion Properties     
   
        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the Media class.
        /// </summary>
        /// <param name="profileName">Name of the profile.</param>
        /// <param name="videoWidth">Width of the video.</param>
        /// <param name="videoHeight">Height of the video.</param>
        /// <param name="videoBitrate">The video bitrate.</param>
        /// <param name="frameRate">The frame rate.</param>
        /// <param name="audioBitrate">The audio bitrate.</param>
        /// <param name="samplingRate">The sampling rate.</param>
        /// <param name="samplingSize">Size of the sampling.</param>
        /// <param name="channels">The channels.</param>
        public Media(string profileName, int videoWidth, int videoHeight, int videoBitrate, double frameRate, int audioBitrate, int samplingRate, short samplingSize, short channels)
        {
            _file = String.Empty;
            _checksum = String.Empty;
            // Each media owns its own SHA1 provider instead of sharing one.
            _checksumEngine = new SHA1CryptoServiceProvider();
            _streams = new List<Stream>();

            // The video stream is added first and the audio stream second. For media built here,
            // Streams[0] is the VideoStream and Streams[1] is the AudioStream.
            VideoStream videoStream = new VideoStream();
            videoStream.Bitrate = videoBitrate;
            videoStream.Width = videoWidth;
            videoStream.Height = videoHeight;
            videoStream.FrameRate = frameRate;

            _streams.Add(videoStream);

            AudioStream audioStream = new AudioStream();
            audioStream.Bitrate = audioBitrate;
            audioStream.SamplingRate = samplingRate;
            // The short argument is widened into the int SamplingSize property.
            audioStream.SamplingSize = samplingSize;
            audioStream.Channels = channels;

            _streams.Add(audioStream);

            // The date is taken when the object is created, in local time. It is not read from the
            // file.
            _recordingDate = DateTime.Now;

            _profile = profileName;
        }        

        /// <summary>
        /// Initializes a new instance of the Media class.
        /// </summary>
        /// <param name="file">The file.</param>
        public Media(string file)
        {
            // Streams, Checksum, ChecksumEngine and ProfileName stay null here, so callers must
            // check them before use.
            _file = file;
            _recordingDate = DateTime.Now;
        }

        #endregion Constructors

        #region Nested classes (3)

        #region Nested Abstract classes (1) 

        /// <summary>
        /// Basic stream description
        /// </summary>
        public abstract class Stream
        {
            /// <summary>
            /// Forbids the instantiation
            /// </summary>
            protected Stream() { }
        }

        #endregion Nested Abstract classes 

        #region Nested Public classes (2)

        /// <summary>
        /// Video stream description
        /// </summary>
        public class VideoStream : Stream
        {
            #region Fields (4)

             /// <summary>
             /// The constructor is internal, so only this assembly creates video stream
             /// descriptions. Values are stored as given, with no range check.
             /// </summary>
             private int _width;
             private int _height;
             private int _bitrate;
             private double _frameRate;

            #endregion Fields
        
            #region Properties (4)

            /// <summary>
            /// Gets or sets the bitrate.
            /// </summary>
            /// <value>The bitrate.</value>
            public int Bitrate
            {
                get { return _bitrate; }
                set { _bitrate = value; }
            }

            /// <summary>
            /// Gets or sets the height.
            /// </summary>
            /// <value>The height.</value>
            public int Height
            {
                get { return _height; }
                set { _height = value; }
            }

            /// <summary>
            /// Gets or sets the width.
            /// </summary>
            /// <value>The width.</value>
            public int Width
            {
                get { return _width; }
                set { _width = value; }
            }

            /// <summary>
            /// Gets or sets the frame rate.
            /// </summary>
            /// <value>The frame rate.</value>
            public double FrameRate
            {
                get { return _frameRate; }
                set { _frameRate = value; }
            }

            #endregion Properties

            /// <summary>
            /// Forbids the instantiation
            /// </summary>
            internal VideoStream() { }
        }

        /// <summary>
        /// Audio stream description
        /// </summary>
        public class AudioStream : Media.Stream
        {
            #region Fields (4)

            /// <summary>
            /// The constructor is internal, so only this assembly creates audio stream
            /// descriptions. SamplingSize is kept as an int although the Media constructor takes a
            /// short.
            /// </summary>
            private int _bitrate;
            private int _samplingRate;
            private int _samplingSize;
            private short _channels;

            #endregion Fields

            #region Properties (4)
    
            /// <summary>
            /// Gets or sets the bitrate.
            /// </summary>
            /// <value>The bitrate.</value>
            public int Bitrate
            {
                get { return _bitrate; }
                set { _bitrate = value; }
            }

            /// <summary>
            /// Gets or sets the sampling rate.
            /// </summary>
            /// <value>The sampling rate.</value>
            public int SamplingRate
            {
                get { return _samplingRate; }
                set { _samplingRate = value; }
            }

            /// <summary>
            /// Gets or sets the size of the sampling.
            /// </summary>
            /// <value>The size of the sampling.</value>
            public int SamplingSize
            {
                get { return _samplingSize; }
                set { _samplingSize = value; }
            }

            /// <summary>
            /// Gets or sets the channels.
            /// </summary>
            /// <value>The channels.</value>
            public short Channels
            {
                get { return _channels; }
                set { _channels = value; }
            }

            #endregion Properties

            /// <summary>
            /// Forbids the instantiation
            /// </summary>
            internal AudioStream() { }
        }

        #endregion Nested Public classes
        
        #endregion Nested classes
    }
}
