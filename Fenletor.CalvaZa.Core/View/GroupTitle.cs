using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.View
{
	public class GroupTitle : System.Windows.Forms.UserControl
	{
		public enum TitleStyle
		{
			Office2003Title,
			Office2003Subtitle,
			Office2007Title,
			Office2007Subtitle,
		}

		private string title;
		private TitleStyle style;
		// One instance of each font: Mono repaints a control whenever its Font is set to another
		// instance, so a new Font set in Paint would paint the title again and again.
		private static readonly Font defaultFont = SystemFonts.DefaultFont, titleFont = new Font("Trebuchet MS", 12), subtitleFont = new Font("Trebuchet MS", 11);
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The designer stores Title in the resources that InitializeComponent applies, so each
		/// culture can supply its own text.
		/// </summary>
		[Localizable(true)]
		public string Title
		{
			get { return title; }
			set
			{
				title = value;
				// Repaints so the new title shows at once.
				this.Invalidate();
			}
		}

		public TitleStyle Style
		{
			get { return style; }
			set
			{
				style = value;
				this.Invalidate();
			}
		}

		public GroupTitle()
		{
			InitializeComponent();
			//
			// Initial the style
			//
			Style = TitleStyle.Office2003Title;
		}

		private void GroupTitle_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int padding = 10;
			// The y coordinate that vertically centres one line of text.
			// For example, Height 30 and Font.Height 13 give 15 - 6 = 9.
			int textTop = (this.Height / 2 - this.Font.Height / 2);
			switch (Style)
			{
				case GroupTitle.TitleStyle.Office2003Title:
					//
					// Office 2003 title
					//
					//
					// Setup control properties
					//
					this.BackColor = Color.Transparent;
					this.BorderStyle = System.Windows.Forms.BorderStyle.None;
					this.ForeColor = SystemColors.ControlText;
					this.Font = defaultFont;
					this.Padding = new Padding(10, 10, 10, 10);
					//
					// Paint left
					//
					using (SolidBrush brush = new SolidBrush(ForeColor))
						g.DrawString(title,
							Font, brush, padding, textTop);
					//
					// Paint right
					//
					SizeF ts = g.MeasureString(title, Font);
					// The rule starts 3 px past the measured title plus the left padding and stops
					// two paddings short of the right edge. A 50 px title gives x from 63 to Width
					// - 20.
					using (Pen pen = new Pen(SystemColors.ButtonShadow))
						g.DrawLine(pen,
							ts.Width + 3 + padding,
							this.Height / 2,
							this.Width - padding * 2,
							this.Height / 2);
					break;
				case GroupTitle.TitleStyle.Office2003Subtitle:
					//
					// Office 2003 subtitle
					//
					//
					// Setup control properties
					//
					this.BackColor = Color.Transparent;
					this.BorderStyle = System.Windows.Forms.BorderStyle.None;
					this.ForeColor = SystemColors.ControlText;
					this.Font = defaultFont;
					//
					// Paint left
					//
					using (SolidBrush brush = new SolidBrush(ForeColor))
						g.DrawString(title,
							Font, brush, 0, textTop);
					//
					// Paint right
					//
					SizeF ts1 = g.MeasureString(title, Font);
					// The subtitle text sits at x = 0, so the rule starts just 3 px after it and
					// stops one padding short of the right edge.
					using (Pen pen = new Pen(SystemColors.ButtonShadow))
						g.DrawLine(pen,
							ts1.Width + 3,
							this.Height / 2,
							this.Width - padding,
							this.Height / 2);
					break;
				case GroupTitle.TitleStyle.Office2007Title:
					//
					// Office 2007 Title
					//
					//
					// Setup control style
					//
					this.Padding = new Padding(10, 10, 10, 10);
					this.BackColor = Color.FromArgb(244, 243, 243);
					this.ForeColor = Color.FromArgb(88, 88, 88);
					this.Font = titleFont;

					Color topLine = Color.FromArgb(0XEA, 0XEA, 0xEA);//EAEAEA
					Color center = Color.FromArgb(0XC7, 0XC7, 0xC7);
					Color bottomLine = Color.FromArgb(0XD9, 0XD9, 0xD9);
					Color shadowLine = Color.FromArgb(0XF3, 0XF3, 0XF3);

					this.BorderStyle = System.Windows.Forms.BorderStyle.None;
					// Four 1 px rows, from Height - 4 down to Height - 1, the last row of the control,
					// form the shaded underline. The text below is raised 4 px to clear them.
					using (Pen pen = new Pen(topLine, 1))
						g.DrawLine(pen, 0, this.Height - 4,
							this.Width, this.Height - 4);
					using (Pen pen = new Pen(center, 1))
						g.DrawLine(pen, 0, this.Height - 3,
							this.Width, this.Height - 3);
					using (Pen pen = new Pen(bottomLine, 1))
						g.DrawLine(pen, 0, this.Height - 2,
							this.Width, this.Height - 2);
					using (Pen pen = new Pen(shadowLine, 1))
						g.DrawLine(pen, 0, this.Height - 1,
							this.Width, this.Height - 1);
					//
					// Paint text
					//
					using (SolidBrush brush = new SolidBrush(this.ForeColor))
						g.DrawString(title, this.Font,
							brush, padding, textTop - 4);
					break;
				case GroupTitle.TitleStyle.Office2007Subtitle:
					//
					// Office 2007 subtitle
					//
					//
					// Setup control style
					//
					this.Padding = new Padding(10, 10, 10, 10);
					this.BackColor = SystemColors.Window;
					this.ForeColor = Color.FromArgb(88, 88, 88);
					this.Font = subtitleFont;

					Color topLine1 = Color.FromArgb(0XC7, 0XC7, 0xC7);
					Color bottomLine1 = Color.FromArgb(0XD9, 0XD9, 0xD9);

					this.BorderStyle = System.Windows.Forms.BorderStyle.None;
					// Two 1 px rows, the last two of the control, form the subtitle underline. The
					// text is raised 2 px to clear them.
					using (Pen pen = new Pen(topLine1, 1))
						g.DrawLine(pen,
							0, this.Height - 2, this.Width, this.Height - 2);
					using (Pen pen = new Pen(bottomLine1, 1))
						g.DrawLine(pen,
							0, this.Height - 1, this.Width, this.Height - 1);
					//
					// Paint text
					//
					using (SolidBrush brush = new SolidBrush(this.ForeColor))
						g.DrawString(title, this.Font, brush,
							padding, textTop - 2);
					break;
				// An enum can hold values outside its members, and those paint nothing.
				default:
					//
					// Nothing to do
					//
					break;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit Dispose, not during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupTitle));
			this.SuspendLayout();
			//
			// GroupTitle
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GroupTitle";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.GroupTitle_Paint);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
