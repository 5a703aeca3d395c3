/*
 * A WinForms settings page that loads the add-in's slide options into its controls and writes them
 * back when Save is called. The constructor reads
 * TimecoderAddIn.GetInstance().settings.slideSettings into one numeric box and nine checkboxes,
 * and Save copies those control values back into the same fields and persists them. Setting
 * PowerpointVersion picks the group title style and forces a repaint, and the Paint handler then
 * chooses the background and border for that version. The keyword import checkbox decides whether
 * the keyword source panel can be edited, both when it is clicked and when values are loaded.
 */
using System.ComponentModel;
using System.Diagnostics;
using WF = System.Windows.Forms;
using System.Drawing;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.Properties;
namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Settings page for slide capture and import. The constructor reads the add-in's current slide
    /// settings, and Save writes them back.
    /// </summary>
    public class SlideSettingsControl : WF.UserControl, ITimecoderSettingUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private WF.Label label1;
        public WF.NumericUpDown numMinCaptureTime;
        private WF.FlowLayoutPanel flpKeywordSources;
        public WF.CheckBox chkTitles;
        public WF.CheckBox chkComments;
        public WF.CheckBox chkBold;
        public WF.CheckBox chkItalic;
        public WF.CheckBox chkUnderline;
        private WF.CheckBox chkImportUrls;
        private GroupTitle gtGeneral;
        private WF.ToolTip toolTip;
        private WF.Label label3;
        private WF.CheckBox chkQuotationMarks;
        private WF.CheckBox chkImportKeywords;
        private WF.CheckBox chkImportTranscript;
        /// <summary>
        /// Until PowerpointVersion is set, this holds the enum's default value, and the Paint
        /// handler switches on whatever it holds.
        /// </summary>
        private OfficeVersion powerpointVersion;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and owns the tooltip, so disposing it
            // releases the tooltip as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlideSettingsControl));
            this.chkImportUrls = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numMinCaptureTime = new System.Windows.Forms.NumericUpDown();
            this.flpKeywordSources = new System.Windows.Forms.FlowLayoutPanel();
            this.chkTitles = new System.Windows.Forms.CheckBox();
            this.chkBold = new System.Windows.Forms.CheckBox();
            this.chkQuotationMarks = new System.Windows.Forms.CheckBox();
            this.chkItalic = new System.Windows.Forms.CheckBox();
            this.chkComments = new System.Windows.Forms.CheckBox();
            this.chkUnderline = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chkImportKeywords = new System.Windows.Forms.CheckBox();
            this.chkImportTranscript = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.gtGeneral = new Fenletor.CalvaZa.Core.View.GroupTitle();
            ((System.ComponentModel.ISupportInitialize)(this.numMinCaptureTime)).BeginInit();
            this.flpKeywordSources.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkImportUrls
            // 
            resources.ApplyResources(this.chkImportUrls, "chkImportUrls");
            this.chkImportUrls.Name = "chkImportUrls";
            this.toolTip.SetToolTip(this.chkImportUrls, resources.GetString("chkImportUrls.ToolTip"));
            this.chkImportUrls.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numMinCaptureTime
            // 
            resources.ApplyResources(this.numMinCaptureTime, "numMinCaptureTime");
            this.numMinCaptureTime.Maximum = new decimal(new int[] {
            65000,
            0,
            0,
            0});
            this.numMinCaptureTime.Name = "numMinCaptureTime";
            this.numMinCaptureTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // flpKeywordSources
            // 
            resources.ApplyResources(this.flpKeywordSources, "flpKeywordSources");
            this.flpKeywordSources.Controls.Add(this.chkTitles);
            this.flpKeywordSources.Controls.Add(this.chkBold);
            this.flpKeywordSources.Controls.Add(this.chkQuotationMarks);
            this.flpKeywordSources.Controls.Add(this.chkItalic);
            this.flpKeywordSources.Controls.Add(this.chkComments);
            this.flpKeywordSources.Controls.Add(this.chkUnderline);
            this.flpKeywordSources.Name = "flpKeywordSources";
            this.flpKeywordSources.TabStop = true;
            // 
            // chkTitles
            // 
            resources.ApplyResources(this.chkTitles, "chkTitles");
            this.chkTitles.Name = "chkTitles";
            this.toolTip.SetToolTip(this.chkTitles, resources.GetString("chkTitles.ToolTip"));
            this.chkTitles.UseVisualStyleBackColor = true;
            // 
            // chkBold
            // 
            resources.ApplyResources(this.chkBold, "chkBold");
            this.chkBold.Name = "chkBold";
            this.toolTip.SetToolTip(this.chkBold, resources.GetString("chkBold.ToolTip"));
            this.chkBold.UseVisualStyleBackColor = true;
            // 
            // chkQuotationMarks
            // 
            resources.ApplyResources(this.chkQuotationMarks, "chkQuotationMarks");
            this.chkQuotationMarks.Name = "chkQuotationMarks";
            this.toolTip.SetToolTip(this.chkQuotationMarks, resources.GetString("chkQuotationMarks.ToolTip"));
            this.chkQuotationMarks.UseVisualStyleBackColor = true;
            // 
            // chkItalic
            // 
            resources.ApplyResources(this.chkItalic, "chkItalic");
            this.chkItalic.Name = "chkItalic";
            this.toolTip.SetToolTip(this.chkItalic, resources.GetString("chkItalic.ToolTip"));
            this.chkItalic.UseVisualStyleBackColor = true;
            // 
            // chkComments
            // 
            resources.ApplyResources(this.chkComments, "chkComments");
            this.chkComments.Name = "chkComments";
            this.toolTip.SetToolTip(this.chkComments, resources.GetString("chkComments.ToolTip"));
            this.chkComments.UseVisualStyleBackColor = true;
            // 
            // chkUnderline
            // 
            resources.ApplyResources(this.chkUnderline, "chkUnderline");
            this.chkUnderline.Name = "chkUnderline";
            this.toolTip.SetToolTip(this.chkUnderline, resources.GetString("chkUnderline.ToolTip"));
            this.chkUnderline.UseVisualStyleBackColor = true;
            // 
            // chkImportKeywords
            // 
            resources.ApplyResources(this.chkImportKeywords, "chkImportKeywords");
            this.chkImportKeywords.Name = "chkImportKeywords";
            this.toolTip.SetToolTip(this.chkImportKeywords, resources.GetString("chkImportKeywords.ToolTip"));
            this.chkImportKeywords.UseVisualStyleBackColor = true;
            this.chkImportKeywords.CheckedChanged += new System.EventHandler(this.chkImportKeywords_CheckedChanged);
            // 
            // chkImportTranscript
            // 
            resources.ApplyResources(this.chkImportTranscript, "chkImportTranscript");
            this.chkImportTranscript.Name = "chkImportTranscript";
            this.toolTip.SetToolTip(this.chkImportTranscript, resources.GetString("chkImportTranscript.ToolTip"));
            this.chkImportTranscript.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // gtGeneral
            // 
            resources.ApplyResources(this.gtGeneral, "gtGeneral");
            this.gtGeneral.BackColor = System.Drawing.Color.FromArgb(244, 243, 243);
            this.gtGeneral.ForeColor = System.Drawing.Color.FromArgb(88, 88, 88);
            this.gtGeneral.Name = "gtGeneral";
            this.gtGeneral.Style = Fenletor.CalvaZa.Core.View.GroupTitle.TitleStyle.Office2007Title;
            // 
            // SlideSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.chkImportTranscript);
            this.Controls.Add(this.chkImportKeywords);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.gtGeneral);
            this.Controls.Add(this.chkImportUrls);
            this.Controls.Add(this.flpKeywordSources);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numMinCaptureTime);
            this.MinimumSize = new System.Drawing.Size(398, 227);
            this.Name = "SlideSettingsControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SlideSettingsControl_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.numMinCaptureTime)).EndInit();
            this.flpKeywordSources.ResumeLayout(false);
            this.flpKeywordSources.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Setting this both records the version and restyles gtGeneral, so callers do not need to
        /// update the title separately.
        /// </summary>
        public OfficeVersion PowerpointVersion
        {
            get { return powerpointVersion; }
            set
            {
                powerpointVersion = value;
                // Only Office2003 gets the old title style; any other version gets the Office 2007
                // one. Invalidate repaints so the Paint handler applies the matching look.
                gtGeneral.Style = (PowerpointVersion == OfficeVersion.Office2003) ?
                    GroupTitle.TitleStyle.Office2003Title : GroupTitle.TitleStyle.Office2007Title;
                this.Invalidate();
            }
        }

        public SlideSettingsControl()
        {
            // This must run first because every control assigned below is created here, and each
            // would still be null before this call.
            InitializeComponent();

            // Save fetches the settings the same way and writes the control values back into
            // slideSettings, so the two methods touch the same fields.
            Setting settings = TimecoderAddIn.GetInstance().settings;
              
            // There is no built-in border; under Office2007 the Paint handler draws one itself.
            this.BorderStyle = WF.BorderStyle.None;
            
            // NumericUpDown throws ArgumentOutOfRangeException if the stored interval lies outside
            // Minimum..Maximum (Maximum is 65000).
            numMinCaptureTime.Value = settings.slideSettings.captureInterval;
            chkTitles.Checked = settings.slideSettings.KeywordsSearchFromTitle;
            chkComments.Checked = settings.slideSettings.KeywordsSearchFromComment;
            chkBold.Checked = settings.slideSettings.KeywordsSearchFromTextBold;
            chkItalic.Checked = settings.slideSettings.KeywordsSearchFromTextItalic;
            chkUnderline.Checked = settings.slideSettings.KeywordsSearchFromTextUnderline;
            chkQuotationMarks.Checked = settings.slideSettings.KeywordsSearchBetweenQuotationMarks;
            chkImportUrls.Checked = settings.slideSettings.ImportUrls;
            // If the stored value is true, this change fires chkImportKeywords_CheckedChanged,
            // which enables the panel before the explicit assignment below runs.
            chkImportKeywords.Checked = settings.slideSettings.synchronizeKeywords;
            chkImportTranscript.Checked = settings.slideSettings.synchronizeTranscripts;
            // This is set explicitly because CheckedChanged fires only when the value changes.
            // Loading false onto an already unchecked box would leave the panel enabled.
            flpKeywordSources.Enabled = chkImportKeywords.Checked;
        }

        public void Save()
        {
            // The BEGIN and END trace lines bracket the save, so a missing END line in the trace
            // means a step in between threw.
            Trace.WriteLine("SAVE SLIDE SETTINGS BEGIN", "DEBUG");
            Setting settings = TimecoderAddIn.GetInstance().settings;
            // The cast drops any fractional part.
            settings.slideSettings.captureInterval = (int)numMinCaptureTime.Value;
            settings.slideSettings.KeywordsSearchFromTitle = chkTitles.Checked;
            settings.slideSettings.KeywordsSearchFromComment = chkComments.Checked;
            settings.slideSettings.KeywordsSearchFromTextBold = chkBold.Checked;
            settings.slideSettings.KeywordsSearchFromTextItalic = chkItalic.Checked;
            settings.slideSettings.KeywordsSearchFromTextUnderline = chkUnderline.Checked;
            settings.slideSettings.KeywordsSearchBetweenQuotationMarks = chkQuotationMarks.Checked;
            settings.slideSettings.ImportUrls = chkImportUrls.Checked;
            // The keyword source options are saved even when keyword import is off, so they come
            // back when it is turned on again.
            settings.slideSettings.synchronizeKeywords = chkImportKeywords.Checked;
            settings.slideSettings.synchronizeTranscripts = chkImportTranscript.Checked;
            // Both the application Settings and the add-in's own Setting object are persisted.
            Settings.Default.Save();

            settings.write();
            Trace.WriteLine("SAVE SLIDE SETTINGS END", "DEBUG");
        }

        /// <summary>
        /// This runs on every repaint, including the one the PowerpointVersion setter requests
        /// through Invalidate, so the colours follow the version that is current at paint time.
        /// </summary>
        private void SlideSettingsControl_Paint(object sender, WF.PaintEventArgs e)
        {
            // Versions other than Office2003 and Office2007 keep their current colours and get no
            // drawn border.
            switch (powerpointVersion)
            {
                case OfficeVersion.Office2003:
                    // A transparent background lets the parent's colour show through for
                    // Office2003.
                    this.BackColor = Color.Transparent;
                    this.BorderStyle = WF.BorderStyle.None;
                    break;

                case OfficeVersion.Office2007:
                    this.BackColor = SystemColors.Window;
                    // A one-pixel solid frame in the ActiveBorder colour is drawn around the
                    // client area on each paint, because BorderStyle is None.
                    WF.ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ActiveBorder, WF.ButtonBorderStyle.Solid);
                    break;
            }
        }

        /// <summary>
        /// The keyword source checkboxes can be edited only while keyword import is on.
        /// </summary>
        private void chkImportKeywords_CheckedChanged(object sender, System.EventArgs e)
        {
            // This fires on user clicks and also from the constructor when a stored true replaces
            // the unchecked default, and it disables the whole panel together with all six
            // checkboxes inside it.
            flpKeywordSources.Enabled = chkImportKeywords.Checked;

        }

    }
}
