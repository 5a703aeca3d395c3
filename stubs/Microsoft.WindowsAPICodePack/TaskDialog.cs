// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.TaskDialog (Windows API Code Pack): the Vista
// task dialogs, which this platform does not have: a task dialog cannot be created here
// (PlatformNotSupportedException), so its other members are never reached.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class TaskDialog : IDisposable
    {
        /// <summary>Task dialogs need Windows Vista or later; there is no Windows here.</summary>
        public static bool IsPlatformSupported
        {
            get { return false; }
        }

        public TaskDialog()
        {
            throw new PlatformNotSupportedException("Task dialogs need Windows Vista or later.");
        }

        public IntPtr OwnerWindowHandle { get; set; }

        public string Caption { get; set; }

        public string InstructionText { get; set; }

        public Collection<TaskDialogControl> Controls { get; private set; }

        public void Show()
        {
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public abstract class TaskDialogControl
    {
    }

    public class TaskDialogCommandLink : TaskDialogControl
    {
        public TaskDialogCommandLink(string name, string text, string instruction)
        {
        }

        public event EventHandler Click;
    }
}
