namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Defines available results when stopping a recording.
    /// </summary>
    public enum PostRecordAction
    {
        /// <summary>
        /// Nothing happens, keep the Timecoder window
        /// </summary>
        Nothing,

        /// <summary>
        /// Close Timecoder
        /// </summary>
        AutoClose,

        /// <summary>
        /// Perform a specific action
        /// </summary>
        CustomAction,

        /// <summary>
        /// Start one of {Fenletor} softwares
        /// </summary>
        StartFenletorSoftware,

        /// <summary>
        /// Export the presentation without media
        /// </summary>
        PpaExportPresentation
    }
}
