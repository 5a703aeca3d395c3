using System.Windows.Forms;
using System.ComponentModel;

namespace Fenletor.Controls
{
    /// <summary>
    /// A ProgressBar whose native window is created with one extra style bit.
    /// </summary>
    public class VerticalProgressBar : System.Windows.Forms.ProgressBar
    {
        private System.ComponentModel.IContainer components;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams CP = base.CreateParams;
                // The bit is OR-ed into the styles the base class builds, so those are kept; it
                // takes effect only when the window handle is created.
                CP.Style |= 4;
                return CP; 
            }
        }

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
