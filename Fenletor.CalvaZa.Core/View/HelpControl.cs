/*
 * Builds the help page of the add-in settings, with a FAQ link, a presentations link and a button
 * that opens a report dialog. The constructor appends a product-specific path to the FAQ address
 * and shows it in the link label. The link handlers start an external process with the stored
 * address. Setting PowerpointVersion switches the title style and repaints, and the Paint handler
 * then picks the background and border from that version.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Enum;
using Fenletor.CalvaZa.Core.Utils;
using System.Windows.Interop;

namespace Fenletor.CalvaZa.Core.View
{
    public partial class HelpControl : UserControl, ITimecoderSettingUserControl
    {

        #region Properties
        private OfficeVersion powerpointVersion;

        public OfficeVersion PowerpointVersion 
        { 
            get
            {
                return this.powerpointVersion;
            }

            set 
            {
                this.powerpointVersion = value;
                // Only Office2003 gets the 2003 title style; every other version falls back to the
                // 2007 style.
                this.gtGeneral.Style = this.PowerpointVersion == OfficeVersion.Office2003 ? GroupTitle.TitleStyle.Office2003Title : GroupTitle.TitleStyle.Office2007Title;
                // Invalidate raises Paint, so the background and border are redrawn for the new
                // version.
                this.Invalidate();
            }
        }
        #endregion

        #region Fonctions
        public HelpControl()
        {
            InitializeComponent();
            // This replaces the FixedSingle border set in InitializeComponent; for Office2007,
            // Paint draws its own border instead.
            this.BorderStyle = BorderStyle.None;
            // Field initializers run before this body, so += appends to the base FAQ address; for
            // any other product, the address and the designer's link text stay as they are.
            if (Core.Configurer.currentProduct == Core.Enum.Enums.AddonProductName.CalvaZa)
            {
                this.faqLink += "/faq-calvaza";
                this.lkFAQ.Text = faqLink;
            }
            else if (Core.Configurer.currentProduct == Core.Enum.Enums.AddonProductName.AlvoLixMaker)
            {
                this.faqLink += "/faq-mycorptv";
                this.lkFAQ.Text = faqLink;
            }
            else if (Core.Configurer.currentProduct == Core.Enum.Enums.AddonProductName.FenletorMaker)
            {
                this.faqLink += "/faq-calvaza";  
                this.lkFAQ.Text = faqLink;
            }
        }

        /// <summary>
        /// Nothing is stored here; the method only writes a debug trace line.
        /// </summary>
        public void Save()
        {
            Trace.WriteLine("SAVE SETTINGS HELP","DEBUG");
        }
        #endregion

        private string faqLink = "http://www.vendor.example/fr/faq";
        private string presentationsLink = "http://www.vendor.example/fr/tv/presentations";
        
        #region Events

        private void HelpControl_Paint(object sender, PaintEventArgs e)
        {
            // For versions other than these two, the color and border stay as they are.
            switch(this.powerpointVersion)
            {
                case OfficeVersion.Office2003:
                    this.BackColor = Color.Transparent;
                    this.BorderStyle = BorderStyle.None;
                    break;
                case OfficeVersion.Office2007:
                    this.BackColor = System.Drawing.SystemColors.Window;
                    ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, System.Drawing.SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
                    break;
            }
        }

        private void lkFAQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("IExplore", faqLink);
        }

        #endregion

        private void lkTutorials_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("IExplore", presentationsLink);
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            ReportDialog reportDialog = new ReportDialog();
            // The owner is set to the host window's handle before ShowDialog, so the modal dialog
            // is tied to that window.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(reportDialog);
            windowInteropHelper.Owner = TimecoderAddIn.GetInstance().GetOfficeWindow().Handle;

            reportDialog.ShowDialog();
        }
    }
}
