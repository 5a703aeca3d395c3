using System;
using System.Runtime.Serialization;

namespace SelveLix.Zip
{
    /// <summary>
    /// Zip exceptions.
    /// </summary>
    [Serializable]
    public class ZipException : ApplicationException
    {
        /// <summary>
        /// Constructs a new exception.
        /// </summary>
        public ZipException()
            : base()
        { }

        /// <summary>
        /// Constructs a new exception, with the given message.
        /// </summary>
        /// <param name="message"></param>
        public ZipException( string message )
            : base( message )
        { }

        /// <summary>
        /// Constructs a new exception, with the given message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public ZipException( string message, Exception innerException )
            : base( message, innerException )
        { }

        /// <summary>
        /// Constructs a new exception, with the given serialization info and
        /// streaming context.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ZipException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        { }
    }
}
