namespace Fenletor.CalvaZa.Office2007
{
    public sealed partial class Office2007AddIn : Microsoft.Office.Tools.AddIn
    {
        internal Microsoft.Office.Interop.PowerPoint.Application Application;

        /// <summary>
        /// Takes PowerPoint's Application and makes the add-in reachable from Globals.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Microsoft.Office.Interop.PowerPoint.Application>(typeof(Microsoft.Office.Interop.PowerPoint.Application), "Application");
            Globals.Office2007AddIn = this;
        }

        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        protected override Microsoft.Office.Tools.Ribbon.OfficeRibbon[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.OfficeRibbon[] { new Ribbon() };
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        private static Office2007AddIn _Office2007AddIn;

        internal static Office2007AddIn Office2007AddIn
        {
            get
            {
                return _Office2007AddIn;
            }
            set
            {
                if ((_Office2007AddIn == null))
                {
                    _Office2007AddIn = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
    }
}
