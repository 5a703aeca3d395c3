/*
 * Exception for profile-manager failures; each constructor passes its arguments unchanged to the
 * matching Exception constructor.
 */
using System;

namespace Fenletor.CalvaZa.Core.Capture.Profile
{
    public class ProfileManagerException : Exception
    {
        public ProfileManagerException()
            : base()
        {
            // Do nothing
        }

        public ProfileManagerException(String message)
            : base(message)
        { 
            // Do nothing    
        }

        /// <summary>
        /// The ex argument becomes InnerException, so the underlying cause stays available.
        /// </summary>
        public ProfileManagerException(String message, Exception ex)
            : base(message, ex)
        {
            // Do nothing    
        }
    }
}
