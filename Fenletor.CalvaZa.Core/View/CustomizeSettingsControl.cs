/*
 * Shows eight checkboxes that switch ribbon display flags on and off in the add-in's shared
 * settings object, and restyles itself for the Office version it is given. The constructor fills
 * each checkbox from that object, and may swap the export image and heading text depending on the
 * current product. The PowerpointVersion setter picks the title style and forces a repaint, after
 * which the Paint handler sets the background and border. Save copies the checkbox states back to
 * the same flags and persists them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ribbonNS= Microsoft.Office.Core;
using Fenletor.CalvaZa.Core.Utils;
using Fenletor.CalvaZa.Core.View;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Resources.Properties;
using Microsoft.Win32;


namespace Fenletor.CalvaZa.Core.View
{
	/// <summary>
	/// Description résumée de CustomizeSettingsControl.
	/// </summary>
	public class CustomizeSettingsControl : System.Windows.Forms.UserControl, ITimecoderSettingUserControl
	{
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private GroupTitle gtGeneral;
		/// <summary>
		/// The declaration order of the checkboxes differs from their on-screen order, which is set
		/// by the order they are added to flowLayoutPanel1 in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.CheckBox chkFixRecordVideoMode;
		private System.Windows.Forms.CheckBox chkFixWeblinks;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label lblCustomize;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.CheckBox chkFixPrompter;
		private System.Windows.Forms.CheckBox chkFixFeedback;
		private System.Windows.Forms.CheckBox chkFixExport;
		private System.Windows.Forms.CheckBox chkFixRecordAudioMode;
		private System.Windows.Forms.CheckBox chkFixRecordImportMode;
		private System.Windows.Forms.CheckBox chkFixHelp;

		/// <summary>
		/// Read by Paint; until the property is set it holds the enum's default value.
		/// </summary>
		private OfficeVersion powerpointVersion;

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The tooltip and image list were created with components as their container, so
			// disposing it releases them; the child controls are released by base.Dispose.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeSettingsControl));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.chkFixRecordVideoMode = new System.Windows.Forms.CheckBox();
			this.chkFixWeblinks = new System.Windows.Forms.CheckBox();
			this.chkFixPrompter = new System.Windows.Forms.CheckBox();
			this.chkFixFeedback = new System.Windows.Forms.CheckBox();
			this.chkFixExport = new System.Windows.Forms.CheckBox();
			this.chkFixRecordAudioMode = new System.Windows.Forms.CheckBox();
			this.chkFixRecordImportMode = new System.Windows.Forms.CheckBox();
			this.chkFixHelp = new System.Windows.Forms.CheckBox();
			this.lblCustomize = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.gtGeneral = new GroupTitle();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkFixRecordVideoMode
			// 
			resources.ApplyResources(this.chkFixRecordVideoMode, "chkFixRecordVideoMode");
			this.chkFixRecordVideoMode.Name = "chkFixRecordVideoMode";
			this.toolTip.SetToolTip(this.chkFixRecordVideoMode, resources.GetString("chkFixRecordVideoMode.ToolTip"));
			this.chkFixRecordVideoMode.UseVisualStyleBackColor = false;
			// 
			// chkFixWeblinks
			// 
			resources.ApplyResources(this.chkFixWeblinks, "chkFixWeblinks");
			this.chkFixWeblinks.Name = "chkFixWeblinks";
			this.toolTip.SetToolTip(this.chkFixWeblinks, resources.GetString("chkFixWeblinks.ToolTip"));
			this.chkFixWeblinks.UseVisualStyleBackColor = true;
			this.chkFixWeblinks.CheckedChanged += new System.EventHandler(this.chkFixWeblinks_CheckedChanged);
			// 
			// chkFixPrompter
			// 
			resources.ApplyResources(this.chkFixPrompter, "chkFixPrompter");
			this.chkFixPrompter.Name = "chkFixPrompter";
			this.toolTip.SetToolTip(this.chkFixPrompter, resources.GetString("chkFixPrompter.ToolTip"));
			this.chkFixPrompter.UseVisualStyleBackColor = true;
			// 
			// chkFixFeedback
			// 
			resources.ApplyResources(this.chkFixFeedback, "chkFixFeedback");
			this.chkFixFeedback.Name = "chkFixFeedback";
			this.toolTip.SetToolTip(this.chkFixFeedback, resources.GetString("chkFixFeedback.ToolTip"));
			this.chkFixFeedback.UseVisualStyleBackColor = true;
			// 
			// chkFixExport
			// 
			resources.ApplyResources(this.chkFixExport, "chkFixExport");
			this.chkFixExport.Name = "chkFixExport";
			this.toolTip.SetToolTip(this.chkFixExport, resources.GetString("chkFixExport.ToolTip"));
			this.chkFixExport.UseVisualStyleBackColor = true;
			// 
			// chkFixRecordAudioMode
			// 
			resources.ApplyResources(this.chkFixRecordAudioMode, "chkFixRecordAudioMode");
			this.chkFixRecordAudioMode.Name = "chkFixRecordAudioMode";
			this.toolTip.SetToolTip(this.chkFixRecordAudioMode, resources.GetString("chkFixRecordAudioMode.ToolTip"));
			this.chkFixRecordAudioMode.UseVisualStyleBackColor = false;
			// 
			// chkFixRecordImportMode
			// 
			resources.ApplyResources(this.chkFixRecordImportMode, "chkFixRecordImportMode");
			this.chkFixRecordImportMode.Name = "chkFixRecordImportMode";
			this.toolTip.SetToolTip(this.chkFixRecordImportMode, resources.GetString("chkFixRecordImportMode.ToolTip"));
			this.chkFixRecordImportMode.UseVisualStyleBackColor = false;
			// 
			// chkFixHelp
			// 
			resources.ApplyResources(this.chkFixHelp, "chkFixHelp");
			this.chkFixHelp.Name = "chkFixHelp";
			this.toolTip.SetToolTip(this.chkFixHelp, resources.GetString("chkFixHelp.ToolTip"));
			this.chkFixHelp.UseVisualStyleBackColor = true;
			// 
			// lblCustomize
			// 
			resources.ApplyResources(this.lblCustomize, "lblCustomize");
			this.lblCustomize.Name = "lblCustomize";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.chkFixRecordVideoMode);
			this.flowLayoutPanel1.Controls.Add(this.chkFixRecordAudioMode);
			this.flowLayoutPanel1.Controls.Add(this.chkFixRecordImportMode);
			this.flowLayoutPanel1.Controls.Add(this.chkFixExport);
			this.flowLayoutPanel1.Controls.Add(this.chkFixWeblinks);
			this.flowLayoutPanel1.Controls.Add(this.chkFixPrompter);
			this.flowLayoutPanel1.Controls.Add(this.chkFixFeedback);
			this.flowLayoutPanel1.Controls.Add(this.chkFixHelp);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			resources.ApplyResources(this.imageList, "imageList");
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// gtGeneral
			// 
			resources.ApplyResources(this.gtGeneral, "gtGeneral");
			this.gtGeneral.BackColor = System.Drawing.Color.FromArgb(244, 243, 243);
			this.gtGeneral.ForeColor = System.Drawing.Color.FromArgb(88, 88, 88);
			this.gtGeneral.Name = "gtGeneral";
			this.gtGeneral.Style = Fenletor.CalvaZa.Core.View.GroupTitle.TitleStyle.Office2007Title;
			// 
			// CustomizeSettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.lblCustomize);
			this.Controls.Add(this.gtGeneral);
			this.Name = "CustomizeSettingsControl";
			this.Load += new System.EventHandler(this.CustomizeSettingsControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomizeSettingsControl_Paint);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// For example, setting Office2007 selects the Office2007Title style, and the repaint then
		/// gives a window-colour background with a solid border.
		/// </summary>
		public OfficeVersion PowerpointVersion
		{
			get
			{
				return powerpointVersion;
			}
			set
			{
				this.powerpointVersion = value;
				// Any version other than Office2003 gets the 2007 title style.
				if (PowerpointVersion == OfficeVersion.Office2003)
				{
					gtGeneral.Style = GroupTitle.TitleStyle.Office2003Title;
				}
				else
				{
					gtGeneral.Style = GroupTitle.TitleStyle.Office2007Title;
				}
				// Repaint so the Paint handler applies the colours and border for the new version.
				this.Invalidate();
			}
		}

		/// <summary>
		/// InitializeComponent must run first, because it creates the checkboxes that the following
		/// lines fill.
		/// </summary>
		public CustomizeSettingsControl()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Form
			//
			InitializeComponent();
			// The border set by the designer is removed here; for Office2007 the Paint handler
			// draws its own single border instead.
			this.BorderStyle = BorderStyle.None;
            // The add-in singleton and its settings must exist before this control is built; Save
            // writes back to the same object.
            Fenletor.CalvaZa.Core.SettingsAddon.Setting settings = TimecoderAddIn.GetInstance().settings;

			chkFixRecordVideoMode.Checked = settings.ribbonSettings.DisplayVideoRecord;
			chkFixRecordAudioMode.Checked = settings.ribbonSettings.DisplayAudioRecord;
			chkFixRecordImportMode.Checked = settings.ribbonSettings.DisplayImport;
			// Each checkbox pairs with one ribbon flag, and Save must keep the same pairing:
			// weblinks maps to DisplaySynchronizationGroup and feedback to DisplayVideoGroup.
			chkFixWeblinks.Checked = settings.ribbonSettings.DisplaySynchronizationGroup;
			chkFixExport.Checked = settings.ribbonSettings.DisplayExportGroup;
			chkFixPrompter.Checked = settings.ribbonSettings.DisplayPrompterGroup;
			chkFixFeedback.Checked = settings.ribbonSettings.DisplayVideoGroup;
			chkFixHelp.Checked = settings.ribbonSettings.DisplayHelp;

            // Only these two editions replace the export image and the label text; every other
            // edition keeps the values from the resources.
            if (Configurer.currentProduct == Enums.AddonProductName.AlvoLixMaker)
            {
                chkFixExport.Image = global::Fenletor.CalvaZa.Resources.Properties.Resources.btn_export_maker;
                lblCustomize.Text = global::Fenletor.CalvaZa.Core.Properties.Messages.CustomizeMyCorpTVMaker;
            }
            else if (Configurer.currentProduct == Enums.AddonProductName.FenletorMaker)
            {
                chkFixExport.Image = global::Fenletor.CalvaZa.Resources.Properties.Resources.btn_export_fenletor_maker;
                lblCustomize.Text = global::Fenletor.CalvaZa.Core.Properties.Messages.CustomizeFenletorMaker;
            }
		}

		/// <summary>
		/// Runs on every repaint. Reassigning BackColor to the value it already has changes
		/// nothing, so only the first paint after a version change alters the background.
		/// </summary>
		private void CustomizeSettingsControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Versions other than these two leave the background and border as they are.
			switch (powerpointVersion)
			{
				case OfficeVersion.Office2007:
					this.BackColor = SystemColors.Window;
					// The constructor set BorderStyle to None, so this line is the only thing that
					// draws an outline around the Office2007 view.
					ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
					break;
				case OfficeVersion.Office2003:
					this.BackColor = Color.Transparent;
					// Repeats the constructor's reset, so a border set elsewhere is removed again
					// for Office2003.
					BorderStyle = BorderStyle.None;
					break;
			}
		}

		private void CustomizeSettingsControl_Load(object sender, System.EventArgs e) {
		}

		private void chkFixWeblinks_CheckedChanged(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// Within this control, only this method copies checkbox states back to the settings, so
		/// toggles that are never saved are lost when the control goes away.
		/// </summary>
		public void Save()
		{
			// The start and end trace lines bracket the save. If write throws, the END line never
			// appears.
			System.Diagnostics.Trace.WriteLine("SAVE CUSTOMIZE SETTINGS BEGIN", "DEBUG");

			Fenletor.CalvaZa.Core.SettingsAddon.Setting settings = TimecoderAddIn.GetInstance().settings;

			// Uses the same checkbox-to-flag pairing as the constructor, so reopening the control
			// shows exactly what was saved.
			settings.ribbonSettings.DisplayVideoRecord = chkFixRecordVideoMode.Checked;
			settings.ribbonSettings.DisplayAudioRecord = chkFixRecordAudioMode.Checked;
			settings.ribbonSettings.DisplayImport = chkFixRecordImportMode.Checked;
			settings.ribbonSettings.DisplaySynchronizationGroup = chkFixWeblinks.Checked;
			settings.ribbonSettings.DisplayExportGroup = chkFixExport.Checked;
			settings.ribbonSettings.DisplayPrompterGroup = chkFixPrompter.Checked;
			settings.ribbonSettings.DisplayVideoGroup = chkFixFeedback.Checked;
			settings.ribbonSettings.DisplayHelp = chkFixHelp.Checked;
			
			// Persists all eight flags in one write, after every field has been copied.
			settings.write();

			System.Diagnostics.Trace.WriteLine("SAVE CUSTOMIZE SETTINGS END", "DEBUG");
		}
	}
}
