using System;

using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Interop;

namespace Fenletor.CalvaZa.Office2007
{
    /// <summary>
    /// The add-in that Office loads into PowerPoint. It hands PowerPoint to the TimecoderAddIn
    /// when it starts and offers the automation object to other programs.
    /// </summary>
    public partial class Office2007AddIn : ITimecoderOfficeAddIn
    {
        private TimecoderAutomation automation;

        public TimecoderAddIn CalvaZa
        {
            get
            {
                return TimecoderAddIn.GetInstance();
            }
        }

        private void Office2007AddIn_Startup(object sender, System.EventArgs e)
        {
            TimecoderAddIn.GetInstance().Startup(this.Application);
        }

        private void Office2007AddIn_Shutdown(object sender, System.EventArgs e)
        {
            TimecoderAddIn.GetInstance().Shutdown();
        }

        /// <summary>
        /// Other programs reach the add-in through this object, from PowerPoint's COMAddIns.
        /// One object serves the whole session.
        /// </summary>
        protected override object RequestComAddInAutomationService()
        {
            if (automation == null)
                automation = new TimecoderAutomation(this);
            return automation;
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(Office2007AddIn_Startup);
            this.Shutdown += new System.EventHandler(Office2007AddIn_Shutdown);
        }

        #endregion
    }
}
