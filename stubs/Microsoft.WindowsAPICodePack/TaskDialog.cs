// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.TaskDialog (Windows API Code Pack): the Vista
// task dialogs, which this platform does not have.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class TaskDialog
    {
        /// <summary>Task dialogs need Windows Vista or later; there is no Windows here.</summary>
        public static bool IsPlatformSupported
        {
            get { return false; }
        }
    }
}
