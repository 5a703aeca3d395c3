/*
 * Edits the prompter options on one settings page. The constructor copies the add-in's
 * TranscriptSettings into the controls, fills the screen list from the screens present now, and
 * fills the splitter list with the settings' own TranscriptChar objects. Save copies the controls
 * back into the same objects and writes the whole settings file. The highlight colour is kept in a
 * field that holds its alpha, since the button and the colour dialog only show it opaque.
 * PowerpointVersion picks the look of the titles and of the painted background.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.Transcripts;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Settings page for the prompter: its window, how the script text is marked and where it is
    /// split. The constructor reads the add-in's transcript settings, and Save writes them back.
    /// The window's size and place are kept by the prompter itself.
    /// </summary>
    public class TranscriptSettingsControl : UserControl, ITimecoderSettingUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupTitle gtGeneral;
        private GroupTitle gtText;
        private GroupTitle gtSpliters;
        private CheckBox chkShowButtons;
        private CheckBox chkMirror;
        private Label lblFontSize;
        private NumericUpDown numFontSize;
        private CheckBox chkFullscreen;
        private ComboBox cbScreen;
        private Button btnIdentify;
        private CheckBox chkLineBreaks;
        private CheckBox chkBold;
        private CheckBox chkHighlight;
        private Button btnHighlightColor;
        private CustomCheckedListBox clbSpliters;
        private ColorDialog colorDialog;
        /// <summary>
        /// Set through PowerpointVersion; the Paint handler uses it to choose between the two
        /// looks.
        /// </summary>
        private OfficeVersion powerpointVersion;

        /// <summary>
        /// The highlight colour with its alpha; the button shows it opaque.
        /// </summary>
        private Color highlightColor;

        /// <summary>
        /// The setter restyles all three group titles and invalidates, so Paint runs again with the
        /// new look.
        /// </summary>
        public OfficeVersion PowerpointVersion
        {
            get { return powerpointVersion; }
            set
            {
                powerpointVersion = value;
                gtGeneral.Style = PowerpointVersion == OfficeVersion.Office2003 ?
                    GroupTitle.TitleStyle.Office2003Title : GroupTitle.TitleStyle.Office2007Title;
                gtText.Style = gtSpliters.Style = PowerpointVersion == OfficeVersion.Office2003 ?
                    GroupTitle.TitleStyle.Office2003Subtitle : GroupTitle.TitleStyle.Office2007Subtitle;
                this.Invalidate();
            }
        }

        public TranscriptSettingsControl()
        {
            InitializeComponent();
            this.BorderStyle = BorderStyle.None;

            TranscriptSettings settings = TimecoderAddIn.GetInstance().settings.transcriptSettings;
            chkShowButtons.Checked = settings.TranscriptShowButtons;
            chkMirror.Checked = settings.TranscriptMirror;
            // The stored size must lie within the control's range of 8 to 72, because
            // NumericUpDown throws when given a value outside it.
            numFontSize.Value = settings.TranscriptFontSize;
            chkFullscreen.Checked = settings.TranscriptFullscreen;
            // Screen numbers start at 1. A screen that is gone (an unplugged projector) gives the
            // last one there is.
            for (int i = 1; i <= Screen.AllScreens.Length; i++)
            {
                cbScreen.Items.Add(i);
            }
            // For example, a stored 3 with two screens gives min(3,2)-1 = 1, which is screen 2. A
            // stored 0 gives -1, and Max raises that to 0, which is screen 1.
            cbScreen.SelectedIndex = Math.Max(0, Math.Min(settings.TranscriptScreenNumber, cbScreen.Items.Count) - 1);
            chkLineBreaks.Checked = settings.InsertLineBreaks;
            chkBold.Checked = settings.InsertBold;
            chkHighlight.Checked = settings.InsertHighline;
            // "#AARRGGBB", as a WPF colour writes itself.
            highlightColor = Color.FromArgb(int.Parse(settings.highlightColor.Substring(1), NumberStyles.HexNumber));
            btnHighlightColor.BackColor = Color.FromArgb(255, highlightColor);
            foreach (TranscriptChar spliter in settings.TranscriptSpliters)
            {
                // Each item is the settings' own object, and its tick comes from its isChecked.
                clbSpliters.Items.Add(spliter, spliter.isChecked);
            }
            // Set here as well, because CheckedChanged fires only when the value changes.
            chkFullscreen_CheckedChanged(this, EventArgs.Empty);
            chkHighlight_CheckedChanged(this, EventArgs.Empty);
        }

        public void Save()
        {
            Trace.WriteLine("SAVE TRANSCRIPT SETTINGS BEGIN", "DEBUG");
            Setting setting = TimecoderAddIn.GetInstance().settings;
            TranscriptSettings settings = setting.transcriptSettings;
            settings.TranscriptShowButtons = chkShowButtons.Checked;
            settings.TranscriptMirror = chkMirror.Checked;
            settings.TranscriptFontSize = (int)numFontSize.Value;
            settings.TranscriptFullscreen = chkFullscreen.Checked;
            // This undoes the -1 the constructor applied, so the stored number starts at 1.
            settings.TranscriptScreenNumber = cbScreen.SelectedIndex + 1;
            settings.InsertLineBreaks = chkLineBreaks.Checked;
            settings.InsertBold = chkBold.Checked;
            settings.InsertHighline = chkHighlight.Checked;
            // X8 writes the full ARGB as eight hex digits, for example alpha 0x80 with red gives
            // "#80FF0000", which is the form the constructor parses.
            settings.highlightColor = String.Format("#{0:X8}", highlightColor.ToArgb());
            // The list holds the settings' own TranscriptChar objects, in their order.
            for (int i = 0; i < clbSpliters.Items.Count; i++)
            {
                ((TranscriptChar)clbSpliters.Items[i]).isChecked = clbSpliters.GetItemChecked(i);
            }
            // This writes the whole settings object, including parts changed elsewhere.
            setting.write();
            Trace.WriteLine("SAVE TRANSCRIPT SETTINGS END", "DEBUG");
        }

        /// <summary>
        /// The look is applied on each paint. Under 2007 the border is drawn anew every time,
        /// because it is not a control property.
        /// </summary>
        private void TranscriptSettingsControl_Paint(object sender, PaintEventArgs e)
        {
            switch (powerpointVersion)
            {
                case OfficeVersion.Office2003:
                    this.BackColor = Color.Transparent;
                    this.BorderStyle = BorderStyle.None;
                    break;
                case OfficeVersion.Office2007:
                    this.BackColor = SystemColors.Window;
                    ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
                    break;
            }
        }

        /// <summary>
        /// The screen is the full-screen prompter's, so it is chosen only in that mode.
        /// </summary>
        private void chkFullscreen_CheckedChanged(object sender, EventArgs e)
        {
            cbScreen.Enabled = btnIdentify.Enabled = chkFullscreen.Checked;
        }

        private void chkHighlight_CheckedChanged(object sender, EventArgs e)
        {
            // The colour can be chosen only while highlighting is on.
            btnHighlightColor.Enabled = chkHighlight.Checked;
        }

        /// <summary>
        /// Shows each screen's number on it for a moment. IdentifyWindow is WPF, so it is made
        /// only here.
        /// </summary>
        private void btnIdentify_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                new IdentifyWindow(i).Show();
            }
        }

        /// <summary>
        /// The colour dialog has no alpha, so the colour keeps the one it had.
        /// </summary>
        private void btnHighlightColor_Click(object sender, EventArgs e)
        {
            // The dialog starts from the opaque colour the button shows.
            colorDialog.Color = btnHighlightColor.BackColor;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                // For example, a kept alpha of 0x80 and a picked blue give 0x800000FF.
                highlightColor = Color.FromArgb(highlightColor.A, colorDialog.Color);
                btnHighlightColor.BackColor = colorDialog.Color;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Only fullscreen and highlight have CheckedChanged handlers here; the other controls are
        /// read only in Save.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranscriptSettingsControl));
            this.gtGeneral = new Fenletor.CalvaZa.Core.View.GroupTitle();
            this.chkShowButtons = new System.Windows.Forms.CheckBox();
            this.chkMirror = new System.Windows.Forms.CheckBox();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.numFontSize = new System.Windows.Forms.NumericUpDown();
            this.chkFullscreen = new System.Windows.Forms.CheckBox();
            this.cbScreen = new System.Windows.Forms.ComboBox();
            this.btnIdentify = new System.Windows.Forms.Button();
            this.gtText = new Fenletor.CalvaZa.Core.View.GroupTitle();
            this.chkLineBreaks = new System.Windows.Forms.CheckBox();
            this.chkBold = new System.Windows.Forms.CheckBox();
            this.chkHighlight = new System.Windows.Forms.CheckBox();
            this.btnHighlightColor = new System.Windows.Forms.Button();
            this.gtSpliters = new Fenletor.CalvaZa.Core.View.GroupTitle();
            this.clbSpliters = new Fenletor.CalvaZa.Core.View.CustomCheckedListBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numFontSize)).BeginInit();
            this.SuspendLayout();
            // 
            // gtGeneral
            // 
            this.gtGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.gtGeneral.Name = "gtGeneral";
            this.gtGeneral.Size = new System.Drawing.Size(480, 30);
            this.gtGeneral.Style = Fenletor.CalvaZa.Core.View.GroupTitle.TitleStyle.Office2007Title;
            resources.ApplyResources(this.gtGeneral, "gtGeneral");
            // 
            // chkShowButtons
            // 
            this.chkShowButtons.AutoSize = true;
            this.chkShowButtons.Location = new System.Drawing.Point(12, 45);
            this.chkShowButtons.Name = "chkShowButtons";
            this.chkShowButtons.TabIndex = 1;
            resources.ApplyResources(this.chkShowButtons, "chkShowButtons");
            // 
            // chkMirror
            // 
            this.chkMirror.AutoSize = true;
            this.chkMirror.Location = new System.Drawing.Point(12, 70);
            this.chkMirror.Name = "chkMirror";
            this.chkMirror.TabIndex = 2;
            resources.ApplyResources(this.chkMirror, "chkMirror");
            // 
            // lblFontSize
            // 
            this.lblFontSize.AutoSize = true;
            this.lblFontSize.Location = new System.Drawing.Point(12, 99);
            this.lblFontSize.Name = "lblFontSize";
            resources.ApplyResources(this.lblFontSize, "lblFontSize");
            // 
            // numFontSize
            // 
            this.numFontSize.Location = new System.Drawing.Point(200, 96);
            this.numFontSize.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.numFontSize.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
            this.numFontSize.Name = "numFontSize";
            this.numFontSize.Size = new System.Drawing.Size(60, 20);
            this.numFontSize.TabIndex = 3;
            this.numFontSize.Value = new decimal(new int[] { 16, 0, 0, 0 });
            // 
            // chkFullscreen
            // 
            this.chkFullscreen.AutoSize = true;
            this.chkFullscreen.Location = new System.Drawing.Point(12, 124);
            this.chkFullscreen.Name = "chkFullscreen";
            this.chkFullscreen.TabIndex = 4;
            resources.ApplyResources(this.chkFullscreen, "chkFullscreen");
            this.chkFullscreen.CheckedChanged += new System.EventHandler(this.chkFullscreen_CheckedChanged);
            // 
            // cbScreen
            // 
            this.cbScreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScreen.Location = new System.Drawing.Point(200, 122);
            this.cbScreen.Name = "cbScreen";
            this.cbScreen.Size = new System.Drawing.Size(60, 21);
            this.cbScreen.TabIndex = 5;
            // 
            // btnIdentify
            // 
            this.btnIdentify.Location = new System.Drawing.Point(270, 121);
            this.btnIdentify.Name = "btnIdentify";
            this.btnIdentify.Size = new System.Drawing.Size(90, 23);
            this.btnIdentify.TabIndex = 6;
            resources.ApplyResources(this.btnIdentify, "btnIdentify");
            this.btnIdentify.Click += new System.EventHandler(this.btnIdentify_Click);
            // 
            // gtText
            // 
            this.gtText.Location = new System.Drawing.Point(12, 156);
            this.gtText.Name = "gtText";
            this.gtText.Size = new System.Drawing.Size(476, 24);
            this.gtText.Style = Fenletor.CalvaZa.Core.View.GroupTitle.TitleStyle.Office2007Subtitle;
            resources.ApplyResources(this.gtText, "gtText");
            // 
            // chkLineBreaks
            // 
            this.chkLineBreaks.AutoSize = true;
            this.chkLineBreaks.Location = new System.Drawing.Point(12, 188);
            this.chkLineBreaks.Name = "chkLineBreaks";
            this.chkLineBreaks.TabIndex = 7;
            resources.ApplyResources(this.chkLineBreaks, "chkLineBreaks");
            // 
            // chkBold
            // 
            this.chkBold.AutoSize = true;
            this.chkBold.Location = new System.Drawing.Point(12, 212);
            this.chkBold.Name = "chkBold";
            this.chkBold.TabIndex = 8;
            resources.ApplyResources(this.chkBold, "chkBold");
            // 
            // chkHighlight
            // 
            this.chkHighlight.AutoSize = true;
            this.chkHighlight.Location = new System.Drawing.Point(12, 236);
            this.chkHighlight.Name = "chkHighlight";
            this.chkHighlight.TabIndex = 9;
            resources.ApplyResources(this.chkHighlight, "chkHighlight");
            this.chkHighlight.CheckedChanged += new System.EventHandler(this.chkHighlight_CheckedChanged);
            // 
            // btnHighlightColor
            // 
            this.btnHighlightColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHighlightColor.Location = new System.Drawing.Point(200, 234);
            this.btnHighlightColor.Name = "btnHighlightColor";
            this.btnHighlightColor.Size = new System.Drawing.Size(60, 22);
            this.btnHighlightColor.TabIndex = 10;
            this.btnHighlightColor.Click += new System.EventHandler(this.btnHighlightColor_Click);
            // 
            // gtSpliters
            // 
            this.gtSpliters.Location = new System.Drawing.Point(12, 270);
            this.gtSpliters.Name = "gtSpliters";
            this.gtSpliters.Size = new System.Drawing.Size(476, 24);
            this.gtSpliters.Style = Fenletor.CalvaZa.Core.View.GroupTitle.TitleStyle.Office2007Subtitle;
            resources.ApplyResources(this.gtSpliters, "gtSpliters");
            // 
            // clbSpliters
            // 
            this.clbSpliters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clbSpliters.CheckOnClick = true;
            this.clbSpliters.Location = new System.Drawing.Point(12, 302);
            this.clbSpliters.Name = "clbSpliters";
            this.clbSpliters.Size = new System.Drawing.Size(248, 110);
            this.clbSpliters.TabIndex = 11;
            // 
            // TranscriptSettingsControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.clbSpliters);
            this.Controls.Add(this.gtSpliters);
            this.Controls.Add(this.btnHighlightColor);
            this.Controls.Add(this.chkHighlight);
            this.Controls.Add(this.chkBold);
            this.Controls.Add(this.chkLineBreaks);
            this.Controls.Add(this.gtText);
            this.Controls.Add(this.btnIdentify);
            this.Controls.Add(this.cbScreen);
            this.Controls.Add(this.chkFullscreen);
            this.Controls.Add(this.numFontSize);
            this.Controls.Add(this.lblFontSize);
            this.Controls.Add(this.chkMirror);
            this.Controls.Add(this.chkShowButtons);
            this.Controls.Add(this.gtGeneral);
            this.Name = "TranscriptSettingsControl";
            this.Size = new System.Drawing.Size(480, 420);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TranscriptSettingsControl_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.numFontSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
