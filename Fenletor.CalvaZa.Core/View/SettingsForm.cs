using System;
using System.Diagnostics;
using System.Windows.Forms;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.View.Controls;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// The options dialog: the list of pages on the left and the selected page beside it. A page's
    /// place in the list is the index the ribbon opens it with: 0 slides, 1 capture, 2 after
    /// recording, 3 customize, 4 prompter, 5 help.
    /// </summary>
    public class SettingsForm : Form, ITimecoderSettingsDialog
    {
        private TimecoderAddIn addIn;
        private UserControl[] pages;
        private ListBoxEx lbPages;
        private Panel plPage;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Opens on the page shown last.
        /// </summary>
        public SettingsForm(TimecoderAddIn addIn)
            : this(addIn, addIn.settings.internalSettings.LastOptionsPanel)
        {
        }

        public SettingsForm(TimecoderAddIn addIn, int pageIndex)
        {
            InitializeComponent();
            this.addIn = addIn;
            this.Text = TimecoderAddIn.GetProductName();

            // OfficeVersion knows only the 2003 look and the 2007 one, which the later versions
            // share.
            OfficeVersion officeVersion = TimecoderAddIn.version == Enums.AddonVersion.Version2003 ?
                OfficeVersion.Office2003 : OfficeVersion.Office2007;
            pages = new UserControl[] {
                new SlideSettingsControl() { PowerpointVersion = officeVersion },
                new CaptureSettingsControl() { PowerpointVersion = officeVersion },
                new RecordEventsControl() { PowerpointVersion = officeVersion },
                new CustomizeSettingsControl() { PowerpointVersion = officeVersion },
                new TranscriptSettingsControl() { PowerpointVersion = officeVersion },
                new HelpControl() { PowerpointVersion = officeVersion } };
            // The capture in use follows the saved capture settings at once.
            ((CaptureSettingsControl)pages[1]).SettingsModified += delegate { addIn.UpdateCapture(); };
            foreach (UserControl page in pages)
            {
                page.Dock = DockStyle.Fill;
                page.Visible = false;
                plPage.Controls.Add(page);
            }

            // An index the list does not have, as from an older settings file, opens the first
            // page.
            lbPages.SelectedIndex = (pageIndex >= 0 && pageIndex < pages.Length) ? pageIndex : 0;
        }

        /// <summary>
        /// Each page writes its part of the settings.
        /// </summary>
        public void Save()
        {
            Trace.WriteLine("SAVE SETTINGS BEGIN", "DEBUG");
            foreach (UserControl page in pages)
            {
                ((ITimecoderSettingUserControl)page).Save();
            }
            Trace.WriteLine("SAVE SETTINGS END", "DEBUG");
        }

        /// <summary>
        /// Shows the selected page and keeps its index for the next opening. The index reaches the
        /// settings file with the next write.
        /// </summary>
        private void lbPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].Visible = (i == lbPages.SelectedIndex);
            }
            addIn.settings.internalSettings.LastOptionsPanel = lbPages.SelectedIndex;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.lbPages = new Fenletor.CalvaZa.Core.View.Controls.ListBoxEx();
            this.plPage = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbPages
            // 
            this.lbPages.ItemHeight = 22;
            this.lbPages.Items.AddRange(new object[] {
            resources.GetString("lbPages.Items"),
            resources.GetString("lbPages.Items1"),
            resources.GetString("lbPages.Items2"),
            resources.GetString("lbPages.Items3"),
            resources.GetString("lbPages.Items4"),
            resources.GetString("lbPages.Items5")});
            this.lbPages.Location = new System.Drawing.Point(12, 12);
            this.lbPages.Name = "lbPages";
            this.lbPages.Size = new System.Drawing.Size(160, 420);
            this.lbPages.TabIndex = 0;
            this.lbPages.SelectedIndexChanged += new System.EventHandler(this.lbPages_SelectedIndexChanged);
            // 
            // plPage
            // 
            this.plPage.Location = new System.Drawing.Point(180, 12);
            this.plPage.Name = "plPage";
            this.plPage.Size = new System.Drawing.Size(500, 420);
            this.plPage.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(524, 444);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            resources.ApplyResources(this.btnOk, "btnOk");
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(605, 444);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(692, 479);
            this.Controls.Add(this.lbPages);
            this.Controls.Add(this.plPage);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
