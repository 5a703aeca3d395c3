namespace Fenletor.CalvaZa.Core.View
{
    partial class HelpControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpControl));
            this.lblTutorial = new System.Windows.Forms.Label();
            this.lkTutorials = new System.Windows.Forms.LinkLabel();
            this.lblReport = new System.Windows.Forms.Label();
            this.btnReport = new System.Windows.Forms.Button();
            this.lblFAQ = new System.Windows.Forms.Label();
            this.lkFAQ = new System.Windows.Forms.LinkLabel();
            this.flpReport = new System.Windows.Forms.FlowLayoutPanel();
            this.gtGeneral = new GroupTitle();
            this.flpReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTutorial
            // 
            resources.ApplyResources(this.lblTutorial, "lblTutorial");
            this.lblTutorial.Name = "lblTutorial";
            // 
            // lkTutorials
            // 
            resources.ApplyResources(this.lkTutorials, "lkTutorials");
            this.lkTutorials.Name = "lkTutorials";
            this.lkTutorials.TabStop = true;
            this.lkTutorials.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkTutorials_LinkClicked);
            // 
            // lblReport
            // 
            resources.ApplyResources(this.lblReport, "lblReport");
            this.lblReport.Name = "lblReport";
            // 
            // btnReport
            // 
            resources.ApplyResources(this.btnReport, "btnReport");
            this.btnReport.Name = "btnReport";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // lblFAQ
            // 
            resources.ApplyResources(this.lblFAQ, "lblFAQ");
            this.lblFAQ.Name = "lblFAQ";
            // 
            // lkFAQ
            // 
            resources.ApplyResources(this.lkFAQ, "lkFAQ");
            this.lkFAQ.Name = "lkFAQ";
            this.lkFAQ.TabStop = true;
            this.lkFAQ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkFAQ_LinkClicked);
            // 
            // flpReport
            // 
            resources.ApplyResources(this.flpReport, "flpReport");
            this.flpReport.Controls.Add(this.lblReport);
            this.flpReport.Controls.Add(this.btnReport);
            this.flpReport.Name = "flpReport";
            // 
            // gtGeneral
            // 
            resources.ApplyResources(this.gtGeneral, "gtGeneral");
            this.gtGeneral.BackColor = System.Drawing.Color.FromArgb(244, 243, 243);
            this.gtGeneral.ForeColor = System.Drawing.Color.FromArgb(88, 88, 88);
            this.gtGeneral.Name = "gtGeneral";
            this.gtGeneral.Style = GroupTitle.TitleStyle.Office2007Title;
            // 
            // HelpControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.flpReport);
            this.Controls.Add(this.lkFAQ);
            this.Controls.Add(this.lblFAQ);
            this.Controls.Add(this.lkTutorials);
            this.Controls.Add(this.lblTutorial);
            this.Controls.Add(this.gtGeneral);
            this.Name = "HelpControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HelpControl_Paint);
            this.flpReport.ResumeLayout(false);
            this.flpReport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupTitle gtGeneral;
        private System.Windows.Forms.Label lblTutorial;
        private System.Windows.Forms.LinkLabel lkTutorials;
        private System.Windows.Forms.Label lblReport;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.Label lblFAQ;
        private System.Windows.Forms.LinkLabel lkFAQ;
        private System.Windows.Forms.FlowLayoutPanel flpReport;
    }
}
