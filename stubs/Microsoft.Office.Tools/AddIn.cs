// Stand-in for the VSTO 3.0 runtime's add-in base class (Microsoft.Office.Tools.AddIn), and for the
// calls by which Office starts an add-in through it.
using System;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    /// <summary>
    /// Not in the real runtime: what Office (here the PowerPoint stand-in) does to an add-in, in
    /// this order: Start, CreateRibbonObjects (then each ribbon's Load, see IRibbonCallback),
    /// RequestComAddInAutomationService; Stop when the application closes.
    /// </summary>
    public interface IOfficeEntryPoint
    {
        /// <summary>Gives the add-in its host application object, then raises Startup.</summary>
        void Start(object application);

        OfficeRibbon[] CreateRibbonObjects();

        object RequestComAddInAutomationService();

        /// <summary>Raises Shutdown.</summary>
        void Stop();
    }

    public class AddIn : IOfficeEntryPoint
    {
        private object hostApplication;

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        /// <summary>Called first; the generated code takes the host application here.</summary>
        protected virtual void Initialize()
        {
        }

        protected virtual void FinishInitialization()
        {
            OnStartup();
        }

        protected virtual void OnStartup()
        {
            if (Startup != null)
                Startup(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            if (Shutdown != null)
                Shutdown(this, EventArgs.Empty);
        }

        /// <summary>The host application object, e.g. PowerPoint's Application.</summary>
        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)hostApplication;
        }

        /// <summary>The object that other programs get from the application's COMAddIns.</summary>
        protected virtual object RequestComAddInAutomationService()
        {
            return null;
        }

        protected virtual OfficeRibbon[] CreateRibbonObjects()
        {
            return new OfficeRibbon[0];
        }

        void IOfficeEntryPoint.Start(object application)
        {
            hostApplication = application;
            Initialize();
            FinishInitialization();
        }

        OfficeRibbon[] IOfficeEntryPoint.CreateRibbonObjects()
        {
            return CreateRibbonObjects();
        }

        object IOfficeEntryPoint.RequestComAddInAutomationService()
        {
            return RequestComAddInAutomationService();
        }

        void IOfficeEntryPoint.Stop()
        {
            OnShutdown();
        }
    }
}
