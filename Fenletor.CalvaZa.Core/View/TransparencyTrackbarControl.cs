/*
 * Horizontal slider control that maps the position of a small picture along a drawn track linearly
 * onto an integer between Minimum and Maximum. A drag runs from MouseDown through MouseMove: each
 * move shifts the picture, clamps it to the track, recomputes the value and raises ValueChanged.
 * Setting Value, Minimum or Maximum works the other way, placing the picture from the value
 * without raising ValueChanged. Changing is set whenever the picture moves and is cleared on mouse
 * release.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core.View
{
    public partial class TransparencyTrackbarControl : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
         private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
         /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picSlider = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picSlider)).BeginInit();
            this.SuspendLayout();
            // 
            // picSlider
            // 
            this.picSlider.Image = global::Fenletor.CalvaZa.Resources.Properties.Resources.contrast;
            this.picSlider.Location = new System.Drawing.Point(137, 3);
            this.picSlider.Name = "picSlider";
            this.picSlider.Size = new System.Drawing.Size(16, 16);
            this.picSlider.TabIndex = 0;
            this.picSlider.TabStop = false;
            this.picSlider.Move += new System.EventHandler(this.picSlider_Move);
            this.picSlider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picSlider_MouseUp_1);
            // 
            // TransparencyTrackbarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.picSlider);
            this.Name = "TransparencyTrackbarControl";
            this.Size = new System.Drawing.Size(242, 21);
            ((System.ComponentModel.ISupportInitialize)(this.picSlider)).EndInit();
            this.ResumeLayout(false);

        }

     
        #endregion

         
        #region Events

        /// <summary>
        /// Occurs when the slider is moved
        /// </summary>
        [Category("Action"), Description("Occurs when the slider is moved")]
        public event EventHandler ValueChanged;
        #endregion

        #region Properties

        /// <summary>
        /// True from the picture's first move until a mouse button is released over it.
        /// </summary>
        public Boolean Changing { get { return changing; } }
        /// <summary>
        /// Gets or sets the minimum value of the slider
        /// </summary>
        [DefaultValue(0), Category("Behavior"), Description("The minimum value of the slider"), Bindable(true)]
        public int Minimum
        {
			get { return _minValue; }
			set {
				_minValue = value;
				// A value below the new minimum is raised through Value, which also places the
				// picture; otherwise only the picture's position is recomputed for the new range.
				if (_value < _minValue)
				{
					Value = _minValue;
				}
				else
				{
					MoveSlider();
					this.Invalidate();
				}
			}
        }

		/// <summary>
		/// Gets or sets the value of the slider
		/// </summary>
		[DefaultValue(0), Category("Behavior"), Description("The value of the slider"), Bindable(true)]
		public int Value {
			get { return _value; }
			set 
			{
				// An out-of-range value shows a message box and leaves the current value
				// unchanged; this setter never raises ValueChanged.
				if (value < _minValue || value > _maxValue)
				{
					MessageBox.Show("Value out of bounds");
					return;
				}
				if (value == _value) return;
				_value = value;
				MoveSlider();
			}
		}

        private int _maxValue = 100;

        /// <summary>
        /// Gets or sets the maximum value of the slider
        /// </summary>
        [DefaultValue(100), Category("Behavior"), Description("The maximum value of the slider"), Bindable(true)]
        public int Maximum
        {
			get { return _maxValue; }
			set
			{
				_maxValue = value;
				if (_value > _maxValue)
				{
					Value = _maxValue;
				}
				else
				{
					MoveSlider();
					this.Invalidate();
				}
			}
        }
		#endregion

		#region fields
		private PictureBox picSlider;
		private int _minValue;
		private int _value;
		/// <summary>
		/// _dragModeEnabled is true between MouseDown and MouseUp on the picture; _startDragPoint
		/// is the grab point in the picture's own coordinates.
		/// </summary>
		private bool _dragModeEnabled;
		private Point _startDragPoint;
		#endregion

		#region attributes

		/// <summary>
		/// Pixels kept free at each end for the icons, so the picture's Left ranges from leftmargin
		/// to Width - rightmargin - picture width.
		/// </summary>
		private int leftmargin = 20;
		private int rightmargin = 20;
		private int imgSize = 16;
		#endregion

		#region Constructer
		/// <summary>
		/// Constructor
		/// </summary>
		public TransparencyTrackbarControl()
		{
			InitializeComponent();
			picSlider.MouseDown += new MouseEventHandler(this.picSlider_MouseDown);
			// Both MouseUp handlers run on one release: this one ends the drag and the designer's
			// one clears Changing.
			picSlider.MouseUp += new MouseEventHandler(this.picSlider_MouseUp);
			picSlider.MouseMove += new MouseEventHandler(this.picSlider_MouseMove);
			picSlider.MouseLeave += new EventHandler(this.picSlider_MouseLeave);
			// Places the picture for the initial value: with Minimum 0 and Value 0, Left becomes
			// leftmargin, which is 20.
			MoveSlider();
		}

		#endregion

        #region Overrides

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Centers the picture vertically: a height of 21 with the 16-pixel picture gives Top =
            // 10 - 8 = 2.
            picSlider.Top = (this.Height/2)-(picSlider.Height/2);
            MoveSlider();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = this.Size.Width;
            int y = this.Size.Height;
            int yMiddle = y / 2;
            Graphics g = e.Graphics;
            
            this.BackColor = Color.Transparent;
            // Draws a 2-pixel white track at mid height between the margins, with the remove icon
            // at the left edge and the add icon at the right edge.
            using (Pen pen = new Pen(Color.White,2))
                g.DrawLine(pen, new Point(leftmargin, yMiddle), new Point(this.Size.Width-rightmargin, yMiddle));
            // Each read of a resource image makes a new bitmap.
            using (Image remove = global::Fenletor.CalvaZa.Resources.Properties.Resources.remove)
                g.DrawImage(remove, 0, yMiddle-imgSize/2, imgSize, imgSize);
            using (Image add = global::Fenletor.CalvaZa.Resources.Properties.Resources.add)
                g.DrawImage(add, this.Size.Width-imgSize, yMiddle - imgSize / 2, 16, 16); 
        }
        #endregion

		#region Commands
		private void picSlider_MouseDown(object sender, MouseEventArgs e)
		{
            _dragModeEnabled = true;
			_startDragPoint = new Point(e.X, e.Y);
		}

		private void picSlider_MouseLeave(object sender, EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private void picSlider_MouseMove(object sender, MouseEventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			if (!_dragModeEnabled) return;
			// e.X is relative to the picture, which moves after each step, so delta is the offset
			// from the grab point and it shrinks toward zero as the picture catches up with the
			// cursor.
			int delta = e.X - _startDragPoint.X;
			if (delta == 0) return;
			MoveSlider(delta);
		}

		private void picSlider_MouseUp(object sender, MouseEventArgs e)
		{
            _dragModeEnabled = false;
		}

		private void MoveSlider(int delta) {
            // A step past either end snaps Left to that end instead of overshooting.
            if (delta < 0 && picSlider.Left + delta <= leftmargin)
            {
                picSlider.Left = leftmargin;
            }
            else if (delta > 0 && picSlider.Left + delta >= this.Width - rightmargin - picSlider.Width)
            {
                picSlider.Left = this.Width - picSlider.Width - rightmargin;
            }
            else
            {
                picSlider.Left += delta;
            }
			// Each nonzero drag step raises ValueChanged, even when clamping left the position
			// unchanged.
			CalculateSliderValue();
		}

		private void MoveSlider() {
			// With width 242, range 0..100 and Value 50, the ratio is 0.5 of 186 usable pixels,
			// which gives 93, plus 20, so Left is 113.
			int max = Math.Abs(_maxValue - _minValue);
			float ratio = (float)(_value - _minValue) / max;
			picSlider.Left = Convert.ToInt32(ratio * (this.Width - picSlider.Width - leftmargin-rightmargin))+leftmargin;
		}

		private void CalculateSliderValue() {
			int realmax = this.Width - picSlider.Width - leftmargin-rightmargin;
			// Inverse of MoveSlider(): Left 113 gives (113-20)/186 = 0.5, which is 50 on 0..100.
			// The result is written straight to _value, skipping the Value setter.
			float ratio = (float)(picSlider.Left - leftmargin) / realmax;
			_value = Convert.ToInt32(ratio*(_maxValue - _minValue)) + _minValue ;
            if (ValueChanged != null) { ValueChanged(this, new EventArgs()); };
		}
        
        
        #endregion

        private Boolean changing = false;

        #region Event handler

        private void picSlider_Move(object sender, EventArgs e)
        {
            // Fires on any change of position, including those caused by Value, Minimum, Maximum
            // or a resize.
            changing = true;
        }
        #endregion

        private void picSlider_MouseUp_1(object sender, MouseEventArgs e)
        {
            changing = false;
        }
    }
}
