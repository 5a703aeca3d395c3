/*
 * Builds the end-of-presentation question as a plain form in code on each Show call, lays it out
 * around the measured instruction text, and shows it modal to the Office window. The buttons'
 * DialogResult values close the form, and the result is turned into the ButtonClicked event after
 * ShowDialog returns, while the form still exists.
 */
using System.Drawing;
using System.Windows.Forms;
using Fenletor.CalvaZa.Core.Properties;

namespace Fenletor.CalvaZa.Core.View.EndPresentationDialog
{
    /// <summary>
    /// The end-of-presentation question where task dialogs are missing: a message box with a
    /// Save and a Pause button, modal to PowerPoint. It cannot be closed without a choice.
    /// </summary>
    public class EndPresentationMessageBox : IEndPresentationDialog
    {
        public event Event_ButtonClicked ButtonClicked;

        public void Show()
        {
            using (Form box = new Form())
            {
                box.Text = TimecoderAddIn.GetProductName();
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.ControlBox = false;
                box.ShowInTaskbar = false;
                box.StartPosition = FormStartPosition.CenterParent;

                Label text = new Label() { Text = Dialogs.EndPresentationInstruction, Location = new Point(12, 12) };
                // With a width of 420 and a height of 0 under WordBreak, the label grows downward
                // with the wrapped text, and the buttons below follow its Bottom.
                text.Size = TextRenderer.MeasureText(text.Text, text.Font, new Size(420, 0), TextFormatFlags.WordBreak);
                Button pause = new Button() { Text = Dialogs.EndPresentationPauseButtonText, DialogResult = DialogResult.No };
                // Pause ends at x 432, which leaves the same 12 margin as the text inside the 444
                // client width; Save sits 6 to its left.
                pause.Location = new Point(432 - pause.Width, text.Bottom + 12);
                Button save = new Button() { Text = Dialogs.EndPresentationSaveButtonText, DialogResult = DialogResult.Yes };
                save.Location = new Point(pause.Left - 6 - save.Width, pause.Top);
                box.Controls.AddRange(new Control[] { text, save, pause });
                box.AcceptButton = save;
                box.ClientSize = new Size(444, pause.Bottom + 12);

                DialogResult result = box.ShowDialog(TimecoderAddIn.GetInstance().GetOfficeWindow());
                // Only Yes maps to Save; any other way the box returns is reported as Pause.
                if (ButtonClicked != null)
                    ButtonClicked(result == DialogResult.Yes ? EndPresentationDialogResult.Save : EndPresentationDialogResult.Pause);
            }
        }
    }
}
