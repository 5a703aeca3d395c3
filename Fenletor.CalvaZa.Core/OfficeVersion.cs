namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Defines Office versions that are supported.
    /// </summary>
    public enum OfficeVersion
    {
        /// <summary>
        /// Values follow declaration order, so inserting a member shifts later values.
        /// </summary>
        Office2003,

        Office2007,
    }
}
