/*
 * Exception type offering the three usual constructors: none, a message, or a message plus the
 * inner exception that caused it.
 */
using System;

namespace Fenletor.Media.Edition
{
    public class InvalidJoinParametersExcpetion : Exception
    {
        public InvalidJoinParametersExcpetion()
        { 
        }

        public InvalidJoinParametersExcpetion(string message) : base(message)
        { 
        }

        public InvalidJoinParametersExcpetion(string message, Exception ex)
            : base(message, ex)
        { 
        }
    }
}
