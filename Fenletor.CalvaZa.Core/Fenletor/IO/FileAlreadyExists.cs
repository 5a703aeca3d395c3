using System.IO;

namespace Fenletor.IO
{
    /// <summary>
    /// Thrown if file already exists and no overwrite mode is chosen.
    /// </summary>
    public class FileAlreadyExists : IOException
    {
        /// <summary>
        /// Deriving from IOException lets callers that catch IOException also catch this case.
        /// </summary>
        public FileAlreadyExists() { }

        public FileAlreadyExists(string message)
            : base(message)
        {
        }

        public FileAlreadyExists(string message, System.Exception ex)
            : base(message, ex)
        {
        }
    }
}
