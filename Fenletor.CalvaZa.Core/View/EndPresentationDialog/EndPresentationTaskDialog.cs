/*
 * Asks the same end-of-presentation question through a Windows API Code Pack TaskDialog owned by
 * the Office window. Each command link's handler stores its choice in a local captured by both
 * delegates and then closes the dialog. ButtonClicked is raised only after the dialog is disposed,
 * with whatever choice was stored.
 */
using Fenletor.CalvaZa.Core.Properties;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Fenletor.CalvaZa.Core.View.EndPresentationDialog
{
    /// <summary>
    /// The end-of-presentation question as a task dialog (Windows Vista and later): a Save and a
    /// Pause command link, each with its explanation, modal to PowerPoint.
    /// </summary>
    public class EndPresentationTaskDialog : IEndPresentationDialog
    {
        public event Event_ButtonClicked ButtonClicked;

        public void Show()
        {
            // This stays Pause if Show returns without either link's Click running.
            EndPresentationDialogResult result = EndPresentationDialogResult.Pause;
            using (TaskDialog dialog = new TaskDialog())
            {
                dialog.OwnerWindowHandle = TimecoderAddIn.GetInstance().GetOfficeWindow().Handle;
                dialog.Caption = TimecoderAddIn.GetProductName();
                dialog.InstructionText = Dialogs.EndPresentationText;

                TaskDialogCommandLink save = new TaskDialogCommandLink("save", Dialogs.EndPresentationSaveButtonText, Dialogs.EndPresentationSaveButtonInstruction);
                save.Click += delegate { result = EndPresentationDialogResult.Save; dialog.Close(); };
                TaskDialogCommandLink pause = new TaskDialogCommandLink("pause", Dialogs.EndPresentationPauseButtonText, Dialogs.EndPresentationPauseButtonInstruction);
                pause.Click += delegate { result = EndPresentationDialogResult.Pause; dialog.Close(); };
                dialog.Controls.Add(save);
                dialog.Controls.Add(pause);
                // This blocks until a link's Close call ends the dialog. Its return value is not
                // used; the choice lives in result.
                dialog.Show();
            }
            // This is raised outside the using block, so listeners run after the dialog is gone.
            if (ButtonClicked != null)
                ButtonClicked(result);
        }
    }
}
