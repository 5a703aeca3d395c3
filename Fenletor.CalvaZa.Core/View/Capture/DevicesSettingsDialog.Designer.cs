namespace Fenletor.CalvaZa.Core.View.Capture
{
	partial class DevicesSettingsDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevicesSettingsDialog));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabVideoDevice = new System.Windows.Forms.TabPage();
			this.plVideoSettings = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.cbVideoDevices = new System.Windows.Forms.ComboBox();
			this.plPreview = new System.Windows.Forms.Panel();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnVideoDeviceProperties = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.plNoVideoDevice = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tabAudioDevice = new System.Windows.Forms.TabPage();
			this.plAudioSettings = new System.Windows.Forms.Panel();
			this.chkDVCapture = new System.Windows.Forms.CheckBox();
			this.vpbVolume = new Fenletor.Controls.VerticalProgressBar();
			this.btnAudioDeviceProperties = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.label10 = new System.Windows.Forms.Label();
			this.btnRecord = new System.Windows.Forms.Button();
			this.audioTestImages = new System.Windows.Forms.ImageList(this.components);
			this.lblVolume = new System.Windows.Forms.Label();
			this.cbAudioDevices = new System.Windows.Forms.ComboBox();
			this.tbVolume = new System.Windows.Forms.TrackBar();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.plNoAudioDevice = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.recordTimer = new System.Windows.Forms.Timer(this.components);
			this.tabControl1.SuspendLayout();
			this.tabVideoDevice.SuspendLayout();
			this.plVideoSettings.SuspendLayout();
			this.plPreview.SuspendLayout();
			this.plNoVideoDevice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabAudioDevice.SuspendLayout();
			this.plAudioSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbVolume)).BeginInit();
			this.plNoAudioDevice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tabVideoDevice);
			this.tabControl1.Controls.Add(this.tabAudioDevice);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabVideoDevice
			// 
			this.tabVideoDevice.Controls.Add(this.plVideoSettings);
			this.tabVideoDevice.Controls.Add(this.plNoVideoDevice);
			resources.ApplyResources(this.tabVideoDevice, "tabVideoDevice");
			this.tabVideoDevice.Name = "tabVideoDevice";
			this.tabVideoDevice.UseVisualStyleBackColor = true;
			// 
			// plVideoSettings
			// 
			this.plVideoSettings.Controls.Add(this.label1);
			this.plVideoSettings.Controls.Add(this.cbVideoDevices);
			this.plVideoSettings.Controls.Add(this.plPreview);
			this.plVideoSettings.Controls.Add(this.btnVideoDeviceProperties);
			this.plVideoSettings.Controls.Add(this.label2);
			resources.ApplyResources(this.plVideoSettings, "plVideoSettings");
			this.plVideoSettings.Name = "plVideoSettings";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// cbVideoDevices
			// 
			this.cbVideoDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVideoDevices.FormattingEnabled = true;
			resources.ApplyResources(this.cbVideoDevices, "cbVideoDevices");
			this.cbVideoDevices.Name = "cbVideoDevices";
			this.cbVideoDevices.SelectedIndexChanged += new System.EventHandler(this.cbVideoDevices_SelectedIndexChanged);
			// 
			// plPreview
			// 
			this.plPreview.BackColor = System.Drawing.Color.Black;
			this.plPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.plPreview.Controls.Add(this.lblMessage);
			resources.ApplyResources(this.plPreview, "plPreview");
			this.plPreview.Name = "plPreview";
			// 
			// lblMessage
			// 
			resources.ApplyResources(this.lblMessage, "lblMessage");
			this.lblMessage.ForeColor = System.Drawing.Color.White;
			this.lblMessage.Name = "lblMessage";
			// 
			// btnVideoDeviceProperties
			// 
			resources.ApplyResources(this.btnVideoDeviceProperties, "btnVideoDeviceProperties");
			this.btnVideoDeviceProperties.Name = "btnVideoDeviceProperties";
			this.btnVideoDeviceProperties.UseVisualStyleBackColor = true;
			this.btnVideoDeviceProperties.Click += new System.EventHandler(this.btnVideoDeviceProperties_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// plNoVideoDevice
			// 
			this.plNoVideoDevice.Controls.Add(this.label6);
			this.plNoVideoDevice.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.plNoVideoDevice, "plNoVideoDevice");
			this.plNoVideoDevice.Name = "plNoVideoDevice";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// tabAudioDevice
			// 
			this.tabAudioDevice.Controls.Add(this.plAudioSettings);
			this.tabAudioDevice.Controls.Add(this.plNoAudioDevice);
			resources.ApplyResources(this.tabAudioDevice, "tabAudioDevice");
			this.tabAudioDevice.Name = "tabAudioDevice";
			this.tabAudioDevice.UseVisualStyleBackColor = true;
			// 
			// plAudioSettings
			// 
			this.plAudioSettings.Controls.Add(this.chkDVCapture);
			this.plAudioSettings.Controls.Add(this.vpbVolume);
			this.plAudioSettings.Controls.Add(this.btnAudioDeviceProperties);
			this.plAudioSettings.Controls.Add(this.label7);
			this.plAudioSettings.Controls.Add(this.pictureBox3);
			this.plAudioSettings.Controls.Add(this.label10);
			this.plAudioSettings.Controls.Add(this.btnRecord);
			this.plAudioSettings.Controls.Add(this.lblVolume);
			this.plAudioSettings.Controls.Add(this.cbAudioDevices);
			this.plAudioSettings.Controls.Add(this.tbVolume);
			this.plAudioSettings.Controls.Add(this.label5);
			this.plAudioSettings.Controls.Add(this.label3);
			resources.ApplyResources(this.plAudioSettings, "plAudioSettings");
			this.plAudioSettings.Name = "plAudioSettings";
			// 
			// chkDVCapture
			// 
			resources.ApplyResources(this.chkDVCapture, "chkDVCapture");
			this.chkDVCapture.Name = "chkDVCapture";
			this.chkDVCapture.UseVisualStyleBackColor = true;
			this.chkDVCapture.CheckedChanged += new System.EventHandler(this.chkDVCapture_CheckedChanged);
			// 
			// vpbVolume
			// 
			resources.ApplyResources(this.vpbVolume, "vpbVolume");
			this.vpbVolume.Name = "vpbVolume";
			// 
			// btnAudioDeviceProperties
			// 
			resources.ApplyResources(this.btnAudioDeviceProperties, "btnAudioDeviceProperties");
			this.btnAudioDeviceProperties.Name = "btnAudioDeviceProperties";
			this.btnAudioDeviceProperties.UseVisualStyleBackColor = true;
			this.btnAudioDeviceProperties.Click += new System.EventHandler(this.btnAudioDeviceProperties_Click);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// btnRecord
			// 
			resources.ApplyResources(this.btnRecord, "btnRecord");
			this.btnRecord.ImageList = this.audioTestImages;
			this.btnRecord.Name = "btnRecord";
			this.btnRecord.UseVisualStyleBackColor = true;
			this.btnRecord.Click += new System.EventHandler(this.btnRecord_Click);
			// 
			// audioTestImages
			// 
			this.audioTestImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("audioTestImages.ImageStream")));
			this.audioTestImages.TransparentColor = System.Drawing.Color.Transparent;
			this.audioTestImages.Images.SetKeyName(0, "ico-play.png");
			this.audioTestImages.Images.SetKeyName(1, "ico-record.png");
			// 
			// lblVolume
			// 
			resources.ApplyResources(this.lblVolume, "lblVolume");
			this.lblVolume.Name = "lblVolume";
			// 
			// cbAudioDevices
			// 
			this.cbAudioDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAudioDevices.FormattingEnabled = true;
			resources.ApplyResources(this.cbAudioDevices, "cbAudioDevices");
			this.cbAudioDevices.Name = "cbAudioDevices";
			this.cbAudioDevices.SelectedIndexChanged += new System.EventHandler(this.cbAudioDevices_SelectedIndexChanged);
			// 
			// tbVolume
			// 
			this.tbVolume.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.tbVolume, "tbVolume");
			this.tbVolume.Maximum = 100;
			this.tbVolume.Name = "tbVolume";
			this.tbVolume.TickFrequency = 10;
			this.tbVolume.Value = 50;
			this.tbVolume.ValueChanged += new System.EventHandler(this.tbVolume_ValueChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// plNoAudioDevice
			// 
			this.plNoAudioDevice.Controls.Add(this.label4);
			this.plNoAudioDevice.Controls.Add(this.pictureBox2);
			resources.ApplyResources(this.plNoAudioDevice, "plNoAudioDevice");
			this.plNoAudioDevice.Name = "plNoAudioDevice";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// recordTimer
			// 
			this.recordTimer.Interval = 1000;
			this.recordTimer.Tick += new System.EventHandler(this.recordTimer_Tick);
			// 
			// DevicesSettingsDialog
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "DevicesSettingsDialog";
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.DevicesSettingsDialog_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DevicesSettingsDialog_FormClosing);
			this.tabControl1.ResumeLayout(false);
			this.tabVideoDevice.ResumeLayout(false);
			this.plVideoSettings.ResumeLayout(false);
			this.plVideoSettings.PerformLayout();
			this.plPreview.ResumeLayout(false);
			this.plNoVideoDevice.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabAudioDevice.ResumeLayout(false);
			this.plAudioSettings.ResumeLayout(false);
			this.plAudioSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbVolume)).EndInit();
			this.plNoAudioDevice.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabVideoDevice;
		private System.Windows.Forms.TabPage tabAudioDevice;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ComboBox cbVideoDevices;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel plPreview;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnVideoDeviceProperties;
		private System.Windows.Forms.TrackBar tbVolume;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cbAudioDevices;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel plVideoSettings;
		private System.Windows.Forms.Panel plNoVideoDevice;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel plAudioSettings;
		private System.Windows.Forms.Panel plNoAudioDevice;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnRecord;
		private System.Windows.Forms.Label lblVolume;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.ImageList audioTestImages;
		private System.Windows.Forms.Timer recordTimer;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnAudioDeviceProperties;
		private Fenletor.Controls.VerticalProgressBar vpbVolume;
		private System.Windows.Forms.CheckBox chkDVCapture;
	}
}
