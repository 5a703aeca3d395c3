using System;

namespace Fenletor.CalvaZa.Core.Enum
{
    /// <summary>
    /// This class contains all enums used in the core project.
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// The different available versions of Microsoft Office.
        /// </summary>
        public enum AddonVersion 
        { 
            /// <summary>
            /// VersionUnknown comes first so it is the default value of an uninitialised field.
            /// </summary>
            VersionUnknown, 
            Version2003, 
            Version2007,
            Version2010,
            Version2013,
            Version2016
        }
        /// <summary>
        /// The different availables products in which this plug-in can be loaded. 
        /// </summary>
        public enum AddonProductName 
        { 
            Unknown, 
            CalvaZa, 
            AlvoLixMaker, 
            FenletorMaker
        }
        public enum AddonBuildMode 
        { 
            Debug,
            Production 
        }
        /// <summary>
        /// The different state which the recorder ribbon buttons can have.
        /// </summary>
        public enum ButtonsStates 
        { 
            /// <summary>
            /// The values are set explicitly, so they stay stable if they are stored or compared as
            /// integers.
            /// </summary>
            DISABLED = 0, 
            RECORDING = 1, 
            PAUSED = 2, 
            STOPPED = 3, 
            EXPORTING = 4 
        }
        /// <summary>
        /// Where the recordings are saved: the value of RecordSettings.RecordFolderOption.
        /// </summary>
        public enum RecordFolderOptions
        {
            InPresentationFolder = 0,
            OtherFolder = 1
        }
    }
}
