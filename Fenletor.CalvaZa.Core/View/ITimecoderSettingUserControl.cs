namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Defines methods that a class providing settings for a recording must implement.
    /// </summary>
    public interface ITimecoderSettingUserControl
    {
        /// <summary>
        /// Persists the settings held by the control.
        /// </summary>
        void Save();
    }
}
