namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// CalvaZa action type
    /// </summary>
    public enum ActionTypes
    {
        /// <summary>
        /// Start CalvaZa
        /// </summary>
        Start,

        /// <summary>
        /// Stop CalvaZa
        /// </summary>
        Stop,

        /// <summary>
        /// Pause CalvaZa
        /// </summary>
        Pause,

        /// <summary>
        /// Resume CalvaZa
        /// </summary>
        Resume,

        /// <summary>
        /// Rollback
        /// </summary>
        Rollback
    }
}
