// Stand-in for the VSTO 3.0 class-based ribbon (Microsoft.Office.Tools.Ribbon in
// Microsoft.Office.Tools.Common.v9.0): the ribbon, its tabs, groups and controls as objects whose
// public properties the designer code and ComponentResourceManager.ApplyResources set. Each raises
// PropertyChanged so that the PowerPoint stand-in's ribbon follows it.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>
    /// Not in the real runtime: what Office calls on the user's part. On a ribbon, its Load; on a
    /// button, Click; on a toggle button or check box, Checked flips, then Click; on a group, its
    /// DialogLauncherClick.
    /// </summary>
    public interface IRibbonCallback
    {
        void Invoke();
    }

    public class RibbonComponentCollection<T> : Collection<T>
    {
    }

    /// <summary>
    /// Empty in this stub, unlike VSTO, whose Load argument gives the ribbon's IRibbonUI through
    /// its RibbonUI property.
    /// </summary>
    public class RibbonUIEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Carries no data in this stub, unlike VSTO, whose Control property gives the control that
    /// raised the event.
    /// </summary>
    public class RibbonControlEventArgs : EventArgs
    {
    }

    public class OfficeRibbon : Component, IRibbonCallback
    {
        public OfficeRibbon()
        {
            Tabs = new RibbonComponentCollection<RibbonTab>();
        }

        public event EventHandler<RibbonUIEventArgs> Load;

        public string Name { get; set; }

        /// <summary>The Office windows the ribbon is for, e.g. "Microsoft.PowerPoint.Presentation".</summary>
        public string RibbonType { get; set; }

        public RibbonComponentCollection<RibbonTab> Tabs { get; private set; }

        /// <summary>Layout calls of the designer code; the stand-in lays nothing out itself.</summary>
        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        void IRibbonCallback.Invoke()
        {
            if (Load != null)
                Load(this, new RibbonUIEventArgs());
        }
    }

    public abstract class RibbonComponent : Component, INotifyPropertyChanged
    {
        private bool visible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { Set(ref visible, value, "Visible"); }
        }

        protected void Set<T>(ref T field, T value, string property)
        {
            if (Equals(field, value))
                return;
            field = value;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonTab : RibbonComponent
    {
        private string label;

        public RibbonTab()
        {
            Groups = new RibbonComponentCollection<RibbonGroup>();
        }

        public string Label
        {
            get { return label; }
            set { Set(ref label, value, "Label"); }
        }

        public RibbonComponentCollection<RibbonGroup> Groups { get; private set; }
    }

    public class RibbonGroup : RibbonComponent, IRibbonCallback
    {
        private string label;

        public RibbonGroup()
        {
            Items = new RibbonComponentCollection<RibbonControl>();
        }

        public event EventHandler<RibbonControlEventArgs> DialogLauncherClick;

        public string Label
        {
            get { return label; }
            set { Set(ref label, value, "Label"); }
        }

        public RibbonComponentCollection<RibbonControl> Items { get; private set; }

        /// <summary>The small button at the group's corner; null when the group has none.</summary>
        public RibbonDialogLauncher DialogLauncher { get; set; }

        void IRibbonCallback.Invoke()
        {
            if (DialogLauncherClick != null)
                DialogLauncherClick(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonDialogLauncher : RibbonComponent
    {
    }

    public abstract class RibbonControl : RibbonComponent, IRibbonCallback
    {
        private bool enabled = true;
        private string label;
        private string screenTip;
        private string superTip;

        public event EventHandler<RibbonControlEventArgs> Click;

        public bool Enabled
        {
            get { return enabled; }
            set { Set(ref enabled, value, "Enabled"); }
        }

        public string Label
        {
            get { return label; }
            set { Set(ref label, value, "Label"); }
        }

        public string ScreenTip
        {
            get { return screenTip; }
            set { Set(ref screenTip, value, "ScreenTip"); }
        }

        public string SuperTip
        {
            get { return superTip; }
            set { Set(ref superTip, value, "SuperTip"); }
        }

        void IRibbonCallback.Invoke()
        {
            OnAction();
            if (Click != null)
                Click(this, new RibbonControlEventArgs());
        }

        internal virtual void OnAction()
        {
        }
    }

    public class RibbonButton : RibbonControl
    {
        private Image image;
        private bool showImage;
        private RibbonControlSize controlSize = RibbonControlSize.RibbonControlSizeRegular;

        public Image Image
        {
            get { return image; }
            set { Set(ref image, value, "Image"); }
        }

        public bool ShowImage
        {
            get { return showImage; }
            set { Set(ref showImage, value, "ShowImage"); }
        }

        public RibbonControlSize ControlSize
        {
            get { return controlSize; }
            set { Set(ref controlSize, value, "ControlSize"); }
        }
    }

    public class RibbonToggleButton : RibbonButton
    {
        private bool isChecked;

        public bool Checked
        {
            get { return isChecked; }
            set { Set(ref isChecked, value, "Checked"); }
        }

        internal override void OnAction()
        {
            Checked = !Checked;
        }
    }

    public class RibbonCheckBox : RibbonControl
    {
        private bool isChecked;

        public bool Checked
        {
            get { return isChecked; }
            set { Set(ref isChecked, value, "Checked"); }
        }

        internal override void OnAction()
        {
            Checked = !Checked;
        }
    }
}
