using System;

namespace Fenletor.CalvaZa.DirectShow
{
    /// <summary>
    /// Thrown when a filter category has no device at all, e.g. no video input device installed.
    /// </summary>
    public class EmptyCategoryException : Exception
    {
        public EmptyCategoryException(String message) : base(message) { }
    }
}
