/*
 * Keeps a private static reference to Properties.Settings.Default, taken when the class is first
 * initialized.
 */
using Fenletor.CalvaZa.Core.SettingsAddon;

namespace Fenletor.CalvaZa.Core.Utils.AddonSettings
{
    public class SettingsUtils
    {
        private static Fenletor.CalvaZa.Core.Properties.Settings settings = Fenletor.CalvaZa.Core.Properties.Settings.Default;
    }
}
