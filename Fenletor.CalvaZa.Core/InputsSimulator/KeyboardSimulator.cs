using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.InputsSimulator
{
    /// <summary>
    /// Sends key strokes to the window that has the keyboard focus.
    /// </summary>
    public class KeyboardSimulator
    {
        /// <summary>
        /// Sends the Ctrl key combination of the shortcut and waits until it is processed.
        /// </summary>
        public static void SimulateStandardShortcut(StandardShortcut shortcut)
        {
            string keys;
            switch (shortcut)
            {
                case StandardShortcut.Copy: keys = "^c"; break;
                case StandardShortcut.Cut: keys = "^x"; break;
                case StandardShortcut.Paste: keys = "^v"; break;
                case StandardShortcut.SelectAll: keys = "^a"; break;
                case StandardShortcut.Save: keys = "^s"; break;
                case StandardShortcut.Open: keys = "^o"; break;
                case StandardShortcut.New: keys = "^n"; break;
                case StandardShortcut.Close: keys = "^{F4}"; break;
                default: keys = "^p"; break;
            }
            SendKeys.SendWait(keys);
        }
    }
}
