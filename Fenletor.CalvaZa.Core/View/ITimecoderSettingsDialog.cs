using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Defines methods that a class providing settings for a recording must implement.
    /// </summary>
    public interface ITimecoderSettingsDialog
    {
        /// <summary>
        /// Method to call to show the window.
        /// </summary>
        /// <param name="owner">The owner for the window.</param>
        /// <returns>DialogResult which contains the result of the action made in the window.</returns>
        DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner);

        /// <summary>
        /// Method to call to save settings.
        /// </summary>
        void Save();
    }
}
