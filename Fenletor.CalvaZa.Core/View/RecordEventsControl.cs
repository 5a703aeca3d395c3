using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Microsoft.Office.Interop.PowerPoint;

using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Core.SettingsAddon;

namespace Fenletor.CalvaZa.Core.View {
	public class RecordEventsControl : UserControl, ITimecoderSettingUserControl
	{
		private OfficeVersion powerpointVersion;
		private bool isFenletorStudioInstalled;
		private bool isStudioForLMSInstalled;
		private bool isFenletorMakerInstalled;
		private bool isMyCorpTVMakerInstalled;
		
		/// <summary>
		/// Clean up any resources being used.
		///
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordEventsControl));
			this.tbCommandProgram = new System.Windows.Forms.TextBox();
			this.rbFenletorStudio = new System.Windows.Forms.RadioButton();
			this.rbCustom = new System.Windows.Forms.RadioButton();
			this.lblCompleted = new System.Windows.Forms.Label();
			this.rbNothing = new System.Windows.Forms.RadioButton();
			this.lblFenletorStudioNotInstalled = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pcArgumentsHelp = new System.Windows.Forms.PictureBox();
			this.rbStudioForLMS = new System.Windows.Forms.RadioButton();
			this.rbFenletorMaker = new System.Windows.Forms.RadioButton();
			this.rbMyCorpTVMaker = new System.Windows.Forms.RadioButton();
			this.tbCommandArguments = new System.Windows.Forms.TextBox();
			this.linkFenletorStudio = new System.Windows.Forms.LinkLabel();
			this.lblProgram = new System.Windows.Forms.Label();
			this.lblArguments = new System.Windows.Forms.Label();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.plFenletorStudioNotInstalled = new System.Windows.Forms.Panel();
			this.plFolder = new System.Windows.Forms.Panel();
			this.rbSameFolder = new System.Windows.Forms.RadioButton();
			this.btnSpecificFolder = new System.Windows.Forms.Button();
			this.rbSpecificFolder = new System.Windows.Forms.RadioButton();
			this.tbSpecificFolder = new System.Windows.Forms.TextBox();
			this.lblSaveFile = new System.Windows.Forms.Label();
			this.plStudioForLMSNotInstalled = new System.Windows.Forms.Panel();
			this.lblStudioForLMSNotInstalled = new System.Windows.Forms.Label();
			this.linkStudioForLMS = new System.Windows.Forms.LinkLabel();
			this.plFenletorMakerNotInstalled = new System.Windows.Forms.Panel();
			this.lblFenletorMakerNotInstalled = new System.Windows.Forms.Label();
			this.linkFenletorMaker = new System.Windows.Forms.LinkLabel();
			this.lblMyCorpTVMakerNotInstalled = new System.Windows.Forms.Label();
			this.linkMyCorpTVMaker = new System.Windows.Forms.LinkLabel();
			this.plMyCorpTVMakerNotInstalled = new System.Windows.Forms.Panel();
			this.flpLaunchStudio = new System.Windows.Forms.FlowLayoutPanel();
			this.flpLaunch = new System.Windows.Forms.FlowLayoutPanel();
			this.plCustom = new System.Windows.Forms.Panel();
			this.gtGeneral = new GroupTitle();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this.pcArgumentsHelp)).BeginInit();
			this.plFenletorStudioNotInstalled.SuspendLayout();
			this.plFolder.SuspendLayout();
			this.plStudioForLMSNotInstalled.SuspendLayout();
			this.plFenletorMakerNotInstalled.SuspendLayout();
			this.plMyCorpTVMakerNotInstalled.SuspendLayout();
			this.flpLaunchStudio.SuspendLayout();
			this.flpLaunch.SuspendLayout();
			this.plCustom.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbCommandProgram
			// 
			resources.ApplyResources(this.tbCommandProgram, "tbCommandProgram");
			this.tbCommandProgram.AcceptsReturn = true;
			this.tbCommandProgram.Name = "tbCommandProgram";
			// 
			// rbFenletorStudio
			// 
			resources.ApplyResources(this.rbFenletorStudio, "rbFenletorStudio");
			this.rbFenletorStudio.Name = "rbFenletorStudio";
			this.rbFenletorStudio.TabStop = true;
			this.rbFenletorStudio.UseVisualStyleBackColor = true;
			this.rbFenletorStudio.CheckedChanged += new System.EventHandler(this.rbLaunch_CheckedChanged);
			// 
			// rbCustom
			// 
			resources.ApplyResources(this.rbCustom, "rbCustom");
			this.rbCustom.Name = "rbCustom";
			this.rbCustom.TabStop = true;
			this.rbCustom.UseVisualStyleBackColor = true;
			this.rbCustom.CheckedChanged += new System.EventHandler(this.rbCustom_CheckedChanged);
			// 
			// lblCompleted
			// 
			resources.ApplyResources(this.lblCompleted, "lblCompleted");
			this.lblCompleted.Name = "lblCompleted";
			// 
			// rbNothing
			// 
			resources.ApplyResources(this.rbNothing, "rbNothing");
			this.rbNothing.Name = "rbNothing";
			this.rbNothing.TabStop = true;
			this.rbNothing.UseVisualStyleBackColor = true;
			this.rbNothing.CheckedChanged += new System.EventHandler(this.rbNothing_CheckedChanged);
			// 
			// lblFenletorStudioNotInstalled
			// 
			resources.ApplyResources(this.lblFenletorStudioNotInstalled, "lblFenletorStudioNotInstalled");
			this.lblFenletorStudioNotInstalled.ForeColor = System.Drawing.Color.Red;
			this.lblFenletorStudioNotInstalled.Name = "lblFenletorStudioNotInstalled";
			// 
			// pcArgumentsHelp
			// 
			resources.ApplyResources(this.pcArgumentsHelp, "pcArgumentsHelp");
			this.pcArgumentsHelp.Name = "pcArgumentsHelp";
			this.pcArgumentsHelp.TabStop = false;
			this.toolTip.SetToolTip(this.pcArgumentsHelp, resources.GetString("pcArgumentsHelp.ToolTip"));
			// 
			// rbStudioForLMS
			// 
			resources.ApplyResources(this.rbStudioForLMS, "rbStudioForLMS");
			this.rbStudioForLMS.Name = "rbStudioForLMS";
			this.rbStudioForLMS.TabStop = true;
			this.toolTip.SetToolTip(this.rbStudioForLMS, resources.GetString("rbStudioForLMS.ToolTip"));
			this.rbStudioForLMS.UseVisualStyleBackColor = true;
			this.rbStudioForLMS.CheckedChanged += new System.EventHandler(this.rbLaunch_CheckedChanged);
			// 
			// rbFenletorMaker
			// 
			resources.ApplyResources(this.rbFenletorMaker, "rbFenletorMaker");
			this.rbFenletorMaker.Name = "rbFenletorMaker";
			this.rbFenletorMaker.TabStop = true;
			this.toolTip.SetToolTip(this.rbFenletorMaker, resources.GetString("rbFenletorMaker.ToolTip"));
			this.rbFenletorMaker.UseVisualStyleBackColor = true;
			this.rbFenletorMaker.CheckedChanged += new System.EventHandler(this.rbLaunch_CheckedChanged);
			// 
			// rbMyCorpTVMaker
			// 
			resources.ApplyResources(this.rbMyCorpTVMaker, "rbMyCorpTVMaker");
			this.rbMyCorpTVMaker.Name = "rbMyCorpTVMaker";
			this.rbMyCorpTVMaker.TabStop = true;
			this.toolTip.SetToolTip(this.rbMyCorpTVMaker, resources.GetString("rbMyCorpTVMaker.ToolTip"));
			this.rbMyCorpTVMaker.UseVisualStyleBackColor = true;
			this.rbMyCorpTVMaker.CheckedChanged += new System.EventHandler(this.rbLaunch_CheckedChanged);
			// 
			// tbCommandArguments
			// 
			resources.ApplyResources(this.tbCommandArguments, "tbCommandArguments");
			this.tbCommandArguments.AcceptsReturn = true;
			this.tbCommandArguments.Name = "tbCommandArguments";
			// 
			// linkFenletorStudio
			// 
			resources.ApplyResources(this.linkFenletorStudio, "linkFenletorStudio");
			this.linkFenletorStudio.Name = "linkFenletorStudio";
			this.linkFenletorStudio.TabStop = true;
			this.linkFenletorStudio.UseCompatibleTextRendering = true;
			this.linkFenletorStudio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFenletorStudio_LinkClicked);
			// 
			// lblProgram
			// 
			resources.ApplyResources(this.lblProgram, "lblProgram");
			this.lblProgram.Name = "lblProgram";
			// 
			// lblArguments
			// 
			resources.ApplyResources(this.lblArguments, "lblArguments");
			this.lblArguments.Name = "lblArguments";
			// 
			// btnBrowse
			// 
			resources.ApplyResources(this.btnBrowse, "btnBrowse");
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// plFenletorStudioNotInstalled
			// 
			resources.ApplyResources(this.plFenletorStudioNotInstalled, "plFenletorStudioNotInstalled");
			this.plFenletorStudioNotInstalled.Controls.Add(this.lblFenletorStudioNotInstalled);
			this.plFenletorStudioNotInstalled.Controls.Add(this.linkFenletorStudio);
			this.plFenletorStudioNotInstalled.Name = "plFenletorStudioNotInstalled";
			// 
			// plFolder
			// 
			resources.ApplyResources(this.plFolder, "plFolder");
			this.plFolder.Controls.Add(this.rbSameFolder);
			this.plFolder.Controls.Add(this.btnSpecificFolder);
			this.plFolder.Controls.Add(this.rbSpecificFolder);
			this.plFolder.Controls.Add(this.tbSpecificFolder);
			this.plFolder.Name = "plFolder";
			// 
			// rbSameFolder
			// 
			resources.ApplyResources(this.rbSameFolder, "rbSameFolder");
			this.rbSameFolder.Name = "rbSameFolder";
			this.rbSameFolder.TabStop = true;
			this.rbSameFolder.UseVisualStyleBackColor = true;
			this.rbSameFolder.CheckedChanged += new System.EventHandler(this.rbRecordFolder_CheckedChanged);
			// 
			// btnSpecificFolder
			// 
			resources.ApplyResources(this.btnSpecificFolder, "btnSpecificFolder");
			this.btnSpecificFolder.Name = "btnSpecificFolder";
			this.btnSpecificFolder.UseVisualStyleBackColor = true;
			this.btnSpecificFolder.Click += new System.EventHandler(this.btnSpecificFolder_Click);
			// 
			// rbSpecificFolder
			// 
			resources.ApplyResources(this.rbSpecificFolder, "rbSpecificFolder");
			this.rbSpecificFolder.Name = "rbSpecificFolder";
			this.rbSpecificFolder.TabStop = true;
			this.rbSpecificFolder.UseVisualStyleBackColor = true;
			this.rbSpecificFolder.CheckedChanged += new System.EventHandler(this.rbRecordFolder_CheckedChanged);
			// 
			// tbSpecificFolder
			// 
			resources.ApplyResources(this.tbSpecificFolder, "tbSpecificFolder");
			this.tbSpecificFolder.AcceptsReturn = true;
			this.tbSpecificFolder.Name = "tbSpecificFolder";
			this.tbSpecificFolder.ReadOnly = true;
			// 
			// lblSaveFile
			// 
			resources.ApplyResources(this.lblSaveFile, "lblSaveFile");
			this.lblSaveFile.Name = "lblSaveFile";
			// 
			// plStudioForLMSNotInstalled
			// 
			resources.ApplyResources(this.plStudioForLMSNotInstalled, "plStudioForLMSNotInstalled");
			this.plStudioForLMSNotInstalled.Controls.Add(this.lblStudioForLMSNotInstalled);
			this.plStudioForLMSNotInstalled.Controls.Add(this.linkStudioForLMS);
			this.plStudioForLMSNotInstalled.Name = "plStudioForLMSNotInstalled";
			// 
			// lblStudioForLMSNotInstalled
			// 
			resources.ApplyResources(this.lblStudioForLMSNotInstalled, "lblStudioForLMSNotInstalled");
			this.lblStudioForLMSNotInstalled.ForeColor = System.Drawing.Color.Red;
			this.lblStudioForLMSNotInstalled.Name = "lblStudioForLMSNotInstalled";
			// 
			// linkStudioForLMS
			// 
			resources.ApplyResources(this.linkStudioForLMS, "linkStudioForLMS");
			this.linkStudioForLMS.Name = "linkStudioForLMS";
			this.linkStudioForLMS.TabStop = true;
			this.linkStudioForLMS.UseCompatibleTextRendering = true;
			this.linkStudioForLMS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFenletorStudioForLMS_LinkClicked);
			// 
			// plFenletorMakerNotInstalled
			// 
			resources.ApplyResources(this.plFenletorMakerNotInstalled, "plFenletorMakerNotInstalled");
			this.plFenletorMakerNotInstalled.Controls.Add(this.lblFenletorMakerNotInstalled);
			this.plFenletorMakerNotInstalled.Controls.Add(this.linkFenletorMaker);
			this.plFenletorMakerNotInstalled.Name = "plFenletorMakerNotInstalled";
			// 
			// lblFenletorMakerNotInstalled
			// 
			resources.ApplyResources(this.lblFenletorMakerNotInstalled, "lblFenletorMakerNotInstalled");
			this.lblFenletorMakerNotInstalled.ForeColor = System.Drawing.Color.Red;
			this.lblFenletorMakerNotInstalled.Name = "lblFenletorMakerNotInstalled";
			// 
			// linkFenletorMaker
			// 
			resources.ApplyResources(this.linkFenletorMaker, "linkFenletorMaker");
			this.linkFenletorMaker.Name = "linkFenletorMaker";
			this.linkFenletorMaker.TabStop = true;
			this.linkFenletorMaker.UseCompatibleTextRendering = true;
			this.linkFenletorMaker.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFenletorMaker_LinkClicked);
			// 
			// lblMyCorpTVMakerNotInstalled
			// 
			resources.ApplyResources(this.lblMyCorpTVMakerNotInstalled, "lblMyCorpTVMakerNotInstalled");
			this.lblMyCorpTVMakerNotInstalled.ForeColor = System.Drawing.Color.Red;
			this.lblMyCorpTVMakerNotInstalled.Name = "lblMyCorpTVMakerNotInstalled";
			// 
			// linkMyCorpTVMaker
			// 
			resources.ApplyResources(this.linkMyCorpTVMaker, "linkMyCorpTVMaker");
			this.linkMyCorpTVMaker.Name = "linkMyCorpTVMaker";
			this.linkMyCorpTVMaker.TabStop = true;
			this.linkMyCorpTVMaker.UseCompatibleTextRendering = true;
			this.linkMyCorpTVMaker.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMyCorpTVMaker_LinkClicked);
			// 
			// plMyCorpTVMakerNotInstalled
			// 
			resources.ApplyResources(this.plMyCorpTVMakerNotInstalled, "plMyCorpTVMakerNotInstalled");
			this.plMyCorpTVMakerNotInstalled.Controls.Add(this.linkMyCorpTVMaker);
			this.plMyCorpTVMakerNotInstalled.Controls.Add(this.lblMyCorpTVMakerNotInstalled);
			this.plMyCorpTVMakerNotInstalled.Name = "plMyCorpTVMakerNotInstalled";
			// 
			// flpLaunchStudio
			// 
			resources.ApplyResources(this.flpLaunchStudio, "flpLaunchStudio");
			this.flpLaunchStudio.Controls.Add(this.rbFenletorStudio);
			this.flpLaunchStudio.Controls.Add(this.plFenletorStudioNotInstalled);
			this.flpLaunchStudio.Controls.Add(this.rbStudioForLMS);
			this.flpLaunchStudio.Controls.Add(this.plStudioForLMSNotInstalled);
			this.flpLaunchStudio.Controls.Add(this.rbMyCorpTVMaker);
			this.flpLaunchStudio.Controls.Add(this.plMyCorpTVMakerNotInstalled);
			this.flpLaunchStudio.Controls.Add(this.rbFenletorMaker);
			this.flpLaunchStudio.Controls.Add(this.plFenletorMakerNotInstalled);
			this.flpLaunchStudio.Name = "flpLaunchStudio";
			// 
			// flpLaunch
			// 
			resources.ApplyResources(this.flpLaunch, "flpLaunch");
			this.flpLaunch.Controls.Add(this.flpLaunchStudio);
			this.flpLaunch.Controls.Add(this.rbCustom);
			this.flpLaunch.Controls.Add(this.plCustom);
			this.flpLaunch.Controls.Add(this.rbNothing);
			this.flpLaunch.Name = "flpLaunch";
			// 
			// plCustom
			// 
			resources.ApplyResources(this.plCustom, "plCustom");
			this.plCustom.Controls.Add(this.lblProgram);
			this.plCustom.Controls.Add(this.tbCommandProgram);
			this.plCustom.Controls.Add(this.tbCommandArguments);
			this.plCustom.Controls.Add(this.lblArguments);
			this.plCustom.Controls.Add(this.pcArgumentsHelp);
			this.plCustom.Controls.Add(this.btnBrowse);
			this.plCustom.Name = "plCustom";
			// 
			// gtGeneral
			// 
			resources.ApplyResources(this.gtGeneral, "gtGeneral");
			this.gtGeneral.BackColor = System.Drawing.Color.FromArgb(244, 243, 243);
			this.gtGeneral.ForeColor = System.Drawing.Color.FromArgb(88, 88, 88);
			this.gtGeneral.Name = "gtGeneral";
			this.gtGeneral.Style = GroupTitle.TitleStyle.Office2007Title;
			// 
			// RecordEventsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flpLaunch);
			this.Controls.Add(this.lblSaveFile);
			this.Controls.Add(this.plFolder);
			this.Controls.Add(this.lblCompleted);
			this.Controls.Add(this.gtGeneral);
			this.MinimumSize = new System.Drawing.Size(500, 235);
			this.Name = "RecordEventsControl";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.on_Paint);
			((System.ComponentModel.ISupportInitialize)(this.pcArgumentsHelp)).EndInit();
			this.plFenletorStudioNotInstalled.ResumeLayout(false);
			this.plFenletorStudioNotInstalled.PerformLayout();
			this.plFolder.ResumeLayout(false);
			this.plFolder.PerformLayout();
			this.plStudioForLMSNotInstalled.ResumeLayout(false);
			this.plStudioForLMSNotInstalled.PerformLayout();
			this.plFenletorMakerNotInstalled.ResumeLayout(false);
			this.plFenletorMakerNotInstalled.PerformLayout();
			this.plMyCorpTVMakerNotInstalled.ResumeLayout(false);
			this.plMyCorpTVMakerNotInstalled.PerformLayout();
			this.flpLaunchStudio.ResumeLayout(false);
			this.flpLaunchStudio.PerformLayout();
			this.flpLaunch.ResumeLayout(false);
			this.flpLaunch.PerformLayout();
			this.plCustom.ResumeLayout(false);
			this.plCustom.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		#endregion
		
		private System.ComponentModel.IContainer components;
		private GroupTitle gtGeneral;
		private TextBox tbCommandProgram;
		private RadioButton rbFenletorStudio;
		private RadioButton rbCustom;
		private Label lblCompleted;
		private RadioButton rbNothing;
		private Label lblFenletorStudioNotInstalled;
		private ToolTip toolTip;
		private LinkLabel linkFenletorStudio;
		private Label lblProgram;
		private Label lblArguments;
		private TextBox tbCommandArguments;
		private Button btnBrowse;
		private Panel plFenletorStudioNotInstalled;
		private PictureBox pcArgumentsHelp;
		private FolderBrowserDialog folderBrowserDialog;
		private Panel plFolder;
		private RadioButton rbSameFolder;
		private Button btnSpecificFolder;
		private RadioButton rbSpecificFolder;
		private TextBox tbSpecificFolder;
		private Label lblSaveFile;
		private Panel plStudioForLMSNotInstalled;
		private Label lblStudioForLMSNotInstalled;
		private LinkLabel linkStudioForLMS;
		private RadioButton rbStudioForLMS;
		private RadioButton rbFenletorMaker;
		private Panel plFenletorMakerNotInstalled;
		private Label lblFenletorMakerNotInstalled;
		private LinkLabel linkFenletorMaker;
		private RadioButton rbMyCorpTVMaker;
		private Label lblMyCorpTVMakerNotInstalled;
		private LinkLabel linkMyCorpTVMaker;
		private Panel plMyCorpTVMakerNotInstalled;
		private FlowLayoutPanel flpLaunchStudio;
		private FlowLayoutPanel flpLaunch;
		private Panel plCustom;
		
		public OfficeVersion PowerpointVersion
		{
			get
			{
				return this.powerpointVersion;
			}
			set
			{
				this.powerpointVersion = value;
				this.gtGeneral.Style = (this.PowerpointVersion == OfficeVersion.Office2003 ? GroupTitle.TitleStyle.Office2003Title : GroupTitle.TitleStyle.Office2007Title);
				this.Invalidate();
			}
		}
		
		public bool IsFenletorStudioInstalled
		{
			get
			{
				return this.isFenletorStudioInstalled;
			}
			set
			{
				this.isFenletorStudioInstalled = value;
				this.rbFenletorStudio.Enabled = this.isFenletorStudioInstalled;
				this.plFenletorStudioNotInstalled.Visible = !this.isFenletorStudioInstalled;
			}
		}
		
		public bool IsStudioForLMSInstalled
		{
			get
			{
				return this.isStudioForLMSInstalled;
			}
			set
			{
				this.isStudioForLMSInstalled = value;
				this.rbStudioForLMS.Enabled = this.isStudioForLMSInstalled;
				this.plStudioForLMSNotInstalled.Visible = !this.isStudioForLMSInstalled;
			}
		}
		
		public bool IsFenletorMakerInstalled
		{
			get
			{
				return this.isFenletorMakerInstalled;
			}
			set
			{
				this.isFenletorMakerInstalled = value;
				this.rbFenletorMaker.Enabled = this.isFenletorMakerInstalled;
				this.plFenletorMakerNotInstalled.Visible = !this.isFenletorMakerInstalled;
			}
		}
		
		public bool IsMyCorpTVMakerInstalled
		{
			get
			{
				return this.isMyCorpTVMakerInstalled;
			}
			set
			{
				this.isMyCorpTVMakerInstalled = value;
				this.rbMyCorpTVMaker.Enabled = this.isMyCorpTVMakerInstalled;
				this.plMyCorpTVMakerNotInstalled.Visible = !this.isMyCorpTVMakerInstalled;
			}
		}
		
		public RecordEventsControl()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			this.BorderStyle = BorderStyle.None;

			this.tbCommandProgram.Text = TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordProgram;
			this.tbCommandArguments.Text = TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordArguments;

			this.IsFenletorStudioInstalled = TimecoderAddIn.GetInstance().IsFenletorStudioInstalled;
			this.IsStudioForLMSInstalled = TimecoderAddIn.GetInstance().IsFenletorStudioForLMSInstalled;
			this.IsFenletorMakerInstalled = TimecoderAddIn.GetInstance().IsFenletorMakerInstalled;
			this.IsMyCorpTVMakerInstalled = TimecoderAddIn.GetInstance().IsMyCorpTVMakerInstalled;

			this.SetPostRecordActionVisibility();
			this.SelectSavedPostRecordAction();
			
			//
			// Saved Output folder
			//
			this.SelectSavedOutputFolder();
		}
		
		private void SetPostRecordActionVisibility()
		{
			if (Configurer.currentProduct == Fenletor.CalvaZa.Core.Enum.Enums.AddonProductName.CalvaZa)
			{
				this.flpLaunchStudio.Controls.Remove(this.plMyCorpTVMakerNotInstalled);
				this.flpLaunchStudio.Controls.Remove(this.rbMyCorpTVMaker);

				this.flpLaunchStudio.Controls.Remove(this.plFenletorMakerNotInstalled);
				this.flpLaunchStudio.Controls.Remove(this.rbFenletorMaker);
			}
			else if (Configurer.currentProduct == Fenletor.CalvaZa.Core.Enum.Enums.AddonProductName.AlvoLixMaker)
			{
				this.lblSaveFile.Text = Messages.TextSaveFileMyCorpTVMaker;

				this.flpLaunchStudio.Controls.Remove(this.plFenletorStudioNotInstalled);
				this.flpLaunchStudio.Controls.Remove(this.rbFenletorStudio);

				this.flpLaunchStudio.Controls.Remove(this.plStudioForLMSNotInstalled);
				this.flpLaunchStudio.Controls.Remove(this.rbStudioForLMS);

				this.flpLaunchStudio.Controls.Remove(this.plFenletorMakerNotInstalled);
				this.flpLaunchStudio.Controls.Remove(this.rbFenletorMaker);
			}
			else if (Configurer.currentProduct == Fenletor.CalvaZa.Core.Enum.Enums.AddonProductName.FenletorMaker)
			{
				this.lblSaveFile.Text = Messages.TextSaveFileFenletorMaker;

				this.flpLaunchStudio.Controls.Remove(this.plFenletorStudioNotInstalled);
				this.flpLaunchStudio.Controls.Remove(this.rbFenletorStudio);

				this.flpLaunchStudio.Controls.Remove(this.plStudioForLMSNotInstalled);
				this.flpLaunchStudio.Controls.Remove(this.rbStudioForLMS);

				this.flpLaunchStudio.Controls.Remove(this.plMyCorpTVMakerNotInstalled);
				this.flpLaunchStudio.Controls.Remove(this.rbMyCorpTVMaker);
			}
		}
		
		private void SelectSavedPostRecordAction()
		{
			Setting settings = TimecoderAddIn.GetInstance().settings;

			switch (settings.recordSettings.PostRecordOption)
			{
				case PostRecordAction.Nothing:
				{
					this.rbNothing.Checked = true;
					break;
				}
				case PostRecordAction.CustomAction:
				{
					this.rbCustom.Checked = true;
					break;
				}
				case PostRecordAction.StartFenletorSoftware:
				{
					if (settings.recordSettings.PostRecordFenletorSoftware == FenletorSoftware.FenletorStudio &&
						this.IsFenletorStudioInstalled == true)
					{
						this.rbFenletorStudio.Checked = true;
					}
					else if (settings.recordSettings.PostRecordFenletorSoftware == FenletorSoftware.FenletorStudioForLMS &&
						this.IsStudioForLMSInstalled == true)
					{
						this.rbStudioForLMS.Checked = true;
					}
					else if (settings.recordSettings.PostRecordFenletorSoftware == FenletorSoftware.MyCorpTVMaker &&
						this.IsMyCorpTVMakerInstalled == true)
					{
						this.rbMyCorpTVMaker.Checked = true;
					}
					else if (settings.recordSettings.PostRecordFenletorSoftware == FenletorSoftware.FenletorMaker &&
						this.IsFenletorMakerInstalled == true)
					{
						this.rbFenletorMaker.Checked = true;
					}
					else
					{
						this.rbNothing.Checked = true;
					}

					break;
				}
				default:
					this.rbNothing.Checked = true;
					break;
			}
		}
		
		private void SelectSavedOutputFolder()
		{
			switch (TimecoderAddIn.GetInstance().settings.recordSettings.RecordFolderOption)
			{
				case (int)Enums.RecordFolderOptions.InPresentationFolder:
					this.rbSameFolder.Checked = true;
					break;
				case (int)Enums.RecordFolderOptions.OtherFolder:
					this.rbSpecificFolder.Checked = true;
					break;
				default:
					this.rbSameFolder.Checked = true;
					break;
			}
			
			this.tbSpecificFolder.Text = TimecoderAddIn.GetInstance().settings.recordSettings.RecordFolderPath;
			if (this.tbSpecificFolder.Text.Length == 0)
			{
				this.tbSpecificFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			}
		}
		
		void UnCheckLaunchStudios()
		{
			this.rbFenletorStudio.Checked = false;
			this.rbStudioForLMS.Checked = false;
			this.rbMyCorpTVMaker.Checked = false;
			this.rbFenletorMaker.Checked = false;
		}
		
		void rbNothing_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rbNothing.Checked)
			{
				this.UnCheckLaunchStudios();
			}
		}
		
		void rbCustom_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rbCustom.Checked)
			{
				this.UnCheckLaunchStudios();
			}
			
			this.tbCommandProgram.Enabled = this.rbCustom.Checked;
			this.tbCommandArguments.Enabled = this.rbCustom.Checked;
			
			this.lblProgram.Enabled = this.lblArguments.Enabled = this.btnBrowse.Enabled = this.pcArgumentsHelp.Enabled = this.rbCustom.Checked;
		}
		
		void rbLaunch_CheckedChanged(object sender, EventArgs e)
		{
			if ( (this.rbFenletorStudio.Checked == true) || (this.rbStudioForLMS.Checked == true) || (this.rbMyCorpTVMaker.Checked == true) || (this.rbFenletorMaker.Checked == true) )
			{
				if (this.rbNothing.Checked)
				{
					this.rbNothing.Checked = false;
				}
				else if (this.rbCustom.Checked)
				{
					this.rbCustom.Checked = false;
				}
			}
		}
		
		void rbRecordFolder_CheckedChanged(object sender, EventArgs e)
		{
			this.tbSpecificFolder.Enabled = this.btnSpecificFolder.Enabled = this.rbSpecificFolder.Checked;
		}
		
		void btnBrowse_Click(object sender, EventArgs e)
		{
			string result;
			if ((result = this.BrowseForProgram()) != null)
			{
				this.tbCommandProgram.Text = result;
			}
		}
		
		string BrowseForProgram()
		{
			using (FileDialog fd = new OpenFileDialog())
			{
				fd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				
				StringBuilder sb = new StringBuilder();
				sb.Append(Messages.TextPrograms);
				sb.Append(" (*.exe,*.pif,*.bat,*.cmd)|*.exe;*.pif;*.bat;*.cmd|");
				sb.Append(Messages.TextAllFiles);
				sb.Append(" (*.*)|*.*");
				fd.Filter = sb.ToString();
				
				fd.FilterIndex = 0;
				fd.AddExtension = true;
				
				DialogResult res = fd.ShowDialog();
				if (res == DialogResult.OK)
				{
					return fd.FileName;
				}
				else
				{
					return null;
				}
			}
		}
		
		void btnSpecificFolder_Click(object sender, EventArgs e)
		{
			DialogResult res = folderBrowserDialog.ShowDialog();
			if (res == DialogResult.OK)
			{
				this.tbSpecificFolder.Text = folderBrowserDialog.SelectedPath;
			}
		}
		
		void linkFenletorStudio_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("IExplore", "http://www.vendor.example");
		}
		
		void linkFenletorStudioForLMS_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("IExplore", "http://lms.vendor.example");
		}
		
		void linkFenletorMaker_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("IExplore", "http://cloud.vendor.example");
		}
		
		void linkMyCorpTVMaker_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("IExplore", "http://tv.vendor.example");
		}
		
		void savePostRecordOptionCalvaZa()
		{
			if (this.rbFenletorStudio.Checked == true)
			{
				TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordOption = PostRecordAction.StartFenletorSoftware;
				TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordFenletorSoftware = FenletorSoftware.FenletorStudio;
			}
			else if (this.rbStudioForLMS.Checked == true)
			{
				TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordOption = PostRecordAction.StartFenletorSoftware;
				TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordFenletorSoftware = FenletorSoftware.FenletorStudioForLMS;
			}
		}
		
		void savePostRecordOptionMakerAddon()
		{
			if (this.rbFenletorMaker.Checked == true)
			{
				TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordOption = PostRecordAction.StartFenletorSoftware;
				TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordFenletorSoftware = FenletorSoftware.FenletorMaker;
			}
		}
		
		void savePostRecordOptionMyCorpTVMakerAddon()
		{
			if (this.rbMyCorpTVMaker.Checked == true)
			{
				TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordOption = PostRecordAction.StartFenletorSoftware;
				TimecoderAddIn.GetInstance().settings.recordSettings.PostRecordFenletorSoftware = FenletorSoftware.MyCorpTVMaker;
			}
		}

		/// <summary>
		/// Save the timecoder settings.
		/// </summary>
		public void Save()
		{
			#if(DEBUG)
			System.Diagnostics.Trace.WriteLine("SAVE RECORD EVENTS SETTINGS BEGIN", "DEBUG");
			#endif

			Setting settings = TimecoderAddIn.GetInstance().settings;

			//Record events
			settings.recordSettings.PostRecordProgram = this.tbCommandProgram.Text;
			settings.recordSettings.PostRecordArguments = this.tbCommandArguments.Text;
			settings.recordSettings.RecordFolderPath = this.tbSpecificFolder.Text;

			//Post record option
			if (this.rbNothing.Checked == true)
			{
				settings.recordSettings.PostRecordOption = PostRecordAction.Nothing;
			}
			else if (this.rbCustom.Checked == true)
			{
				settings.recordSettings.PostRecordOption = PostRecordAction.CustomAction;
			}
			else
			{
				settings.recordSettings.PostRecordOption = PostRecordAction.StartFenletorSoftware;
			}

			switch (Configurer.currentProduct)
			{
				case Fenletor.CalvaZa.Core.Enum.Enums.AddonProductName.FenletorMaker:
				{
					this.savePostRecordOptionMakerAddon();
					break;
				}
				case Fenletor.CalvaZa.Core.Enum.Enums.AddonProductName.AlvoLixMaker:
				{
					this.savePostRecordOptionMyCorpTVMakerAddon();
					break;
				}
				case Fenletor.CalvaZa.Core.Enum.Enums.AddonProductName.CalvaZa:
				{
					this.savePostRecordOptionCalvaZa();
					break;
				}
			}
			

			if (this.rbSameFolder.Checked)
			{
				settings.recordSettings.RecordFolderOption = (int)Enums.RecordFolderOptions.InPresentationFolder;
			}
			else if (this.rbSpecificFolder.Checked)
			{
				settings.recordSettings.RecordFolderOption = (int)Enums.RecordFolderOptions.OtherFolder;
			}
			else
			{
				settings.recordSettings.RecordFolderOption = (int)Enums.RecordFolderOptions.InPresentationFolder;
			}
			
			settings.write();
			
			#if(DEBUG)
			System.Diagnostics.Trace.WriteLine("SAVE RECORD EVENTS SETTINGS END", "DEBUG");
			#endif
		}
		
		void on_Paint(object sender, PaintEventArgs e)
		{
			switch (this.powerpointVersion)
			{
				case OfficeVersion.Office2003:
					this.BackColor = Color.Transparent;
					this.BorderStyle = BorderStyle.None;
					break;
				case OfficeVersion.Office2007:
					this.BackColor = System.Drawing.SystemColors.Window;
					ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, System.Drawing.SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
					break;
			}
		}
	}
}
