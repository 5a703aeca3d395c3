// Stand-in for PowerPoint's ribbon UI: one ribbon tab of an add-in, its groups (label, dialog
// launcher) and controls, following their Label, Image, Enabled, Visible and Checked, and calling
// their callbacks (Click, DialogLauncherClick). Tool strips keep the keyboard focus where it is.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace PowerPoint
{
    class RibbonView : TabPage
    {
        private const int GroupHeight = 98;
        private static readonly Image[] checkGlyphs = { CheckGlyph(false), CheckGlyph(true) };
        private readonly List<KeyValuePair<RibbonGroup, Control>> groups = new List<KeyValuePair<RibbonGroup, Control>>();

        public RibbonView(RibbonTab tab)
        {
            Text = tab.Label;
            tab.PropertyChanged += (sender, e) => Follow(() => Text = tab.Label);
            foreach (RibbonGroup group in tab.Groups)
            {
                Control panel = MakeGroup(group);
                groups.Add(new KeyValuePair<RibbonGroup, Control>(group, panel));
                Controls.Add(panel);
            }
            Relayout();
        }

        private Control MakeGroup(RibbonGroup group)
        {
            // A group is drawn large only when every item in it is a large button; otherwise all
            // of its items are small. PowerPoint instead sizes each control of a group on its own.
            bool large = group.Items.All(c => c is RibbonButton && ((RibbonButton)c).ControlSize == RibbonControlSize.RibbonControlSizeLarge);
            ToolStrip strip = new ToolStrip()
            {
                Dock = DockStyle.None, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false, Location = new Point(2, 2),
                LayoutStyle = large ? ToolStripLayoutStyle.HorizontalStackWithOverflow : ToolStripLayoutStyle.VerticalStackWithOverflow,
                ImageScalingSize = large ? new Size(32, 32) : new Size(16, 16), BackColor = SystemColors.Control,
                AutoSize = !large, Height = GroupHeight - 22
            };
            foreach (RibbonControl control in group.Items)
            {
                RibbonControl c = control;
                ToolStripButton item = new ToolStripButton();
                strip.Items.Add(item);
                Sync(c, item);
                c.PropertyChanged += (sender, e) => Follow(() => { Sync(c, item); Relayout(); });
                // Every control, check boxes and toggle buttons included, becomes a
                // ToolStripButton whose click goes straight to the control's callback. PowerPoint
                // draws each kind of control as its own widget, such as a real check box.
                item.Click += (sender, e) => ((IRibbonCallback)c).Invoke();
            }
            Label label = new Label() { Text = group.Label, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.DimGray };
            Panel panel = new Panel() { Tag = strip };
            panel.Controls.Add(strip);
            panel.Controls.Add(label);
            if (group.DialogLauncher != null)
            {
                Label launcher = new Label() { Text = "\u2198", Name = "launcher", Cursor = Cursors.Hand, TextAlign = ContentAlignment.MiddleCenter };
                launcher.Click += (sender, e) => ((IRibbonCallback)group).Invoke();
                panel.Controls.Add(launcher);
            }
            panel.Paint += (sender, e) => e.Graphics.DrawLine(Pens.Silver, panel.Width - 1, 4, panel.Width - 1, panel.Height - 4);
            group.PropertyChanged += (sender, e) => Follow(() => { label.Text = group.Label; Relayout(); });
            return panel;
        }

        private static void Sync(RibbonControl control, ToolStripButton item)
        {
            item.Text = control.Label;
            item.Enabled = control.Enabled;
            item.Visible = control.Visible;
            item.ToolTipText = control.ScreenTip + (string.IsNullOrEmpty(control.SuperTip) ? "" : "\n" + control.SuperTip);
            RibbonButton button = control as RibbonButton;
            if (button != null)
            {
                bool large = button.ControlSize == RibbonControlSize.RibbonControlSizeLarge;
                item.Image = button.ShowImage ? button.Image : null;
                item.DisplayStyle = item.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
                item.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                item.Checked = button is RibbonToggleButton && ((RibbonToggleButton)button).Checked;
            }
            else if (control is RibbonCheckBox)
            {
                item.Image = checkGlyphs[((RibbonCheckBox)control).Checked ? 1 : 0];
                item.ImageScaling = ToolStripItemImageScaling.None;
                item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                item.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }

        /// <summary>Places the visible groups side by side, each as wide as its controls or label.</summary>
        private void Relayout()
        {
            int x = 0;
            foreach (KeyValuePair<RibbonGroup, Control> group in groups)
            {
                Control panel = group.Value;
                panel.Visible = group.Key.Visible;
                if (!group.Key.Visible)
                    continue;
                ToolStrip strip = (ToolStrip)panel.Tag;
                Label label = panel.Controls.OfType<Label>().First(l => l.Name != "launcher");
                Control launcher = panel.Controls["launcher"];
                if (!strip.AutoSize)
                    strip.Width = strip.PreferredSize.Width;
                int width = Math.Max(strip.PreferredSize.Width, label.PreferredWidth + (launcher == null ? 0 : 18)) + 6;
                panel.Bounds = new Rectangle(x, 0, width, GroupHeight);
                label.Bounds = new Rectangle(0, GroupHeight - 18, width - (launcher == null ? 0 : 18), 18);
                if (launcher != null)
                    launcher.Bounds = new Rectangle(width - 18, GroupHeight - 18, 16, 18);
                x += width;
            }
        }

        private void Follow(Action action)
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        private static Image CheckGlyph(bool isChecked)
        {
            Bitmap glyph = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(glyph))
                ControlPaint.DrawCheckBox(g, 1, 1, 14, 14, isChecked ? ButtonState.Checked : ButtonState.Normal);
            return glyph;
        }
    }
}
