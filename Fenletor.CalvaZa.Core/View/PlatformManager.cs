using Fenletor.CalvaZa.Core.View.EndPresentationDialog;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.View
{
    public class PlatformManager
    {
        /// <summary>
        /// Factory method
        /// if the platforme supported TaskDialog create a EndPresentationTaskDialog object
        /// else create EndPresentationMessageBox object
        /// </summary>
        public IEndPresentationDialog GetEndPresentationDialog()
        {
            // Falls back to a message box where TaskDialog is unavailable, so callers must only
            // rely on IEndPresentationDialog.
            if (TaskDialog.IsPlatformSupported)
            {
                return new EndPresentationTaskDialog();
            }
            return new EndPresentationMessageBox();
        }
    }
}
