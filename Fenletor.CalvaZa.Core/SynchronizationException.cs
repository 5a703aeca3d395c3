/*
 * Declares a plain Exception subclass whose three constructors forward an optional message and
 * inner exception unchanged to Exception.
 */
using System;

namespace Fenletor.CalvaZa.Core
{
    public class SynchronizationException : Exception
    {
        public SynchronizationException()
        {
        }

        public SynchronizationException(string message):base(message)
        {
        }

        public SynchronizationException(string message, Exception ex):base(message,ex)
        {

        }
    }
}
