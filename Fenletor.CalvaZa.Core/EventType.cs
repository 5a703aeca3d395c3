using System;
using System.Runtime.InteropServices;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Represents a Custom SynchPoint type
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Change transparency of the current slide.
        /// </summary>
        SlideShow = 0,

        /// <summary>
        /// Show/Change the transparency of the current animation.
        /// </summary>
        AnimationShow = 1,

        /// <summary>
        /// Change the transcript. (Type of Add-In)
        /// </summary>
        Transcript = 2
    }
}
