using Core = Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// This class handles all the Microsot PowerPoint's events.
    /// </summary>
    class PowerPointEvents
    {
        /// <summary>
        /// The constructor does nothing and the class has no members, so creating it has no side
        /// effects.
        /// </summary>
        public PowerPointEvents()
        {
        }
    }
}
