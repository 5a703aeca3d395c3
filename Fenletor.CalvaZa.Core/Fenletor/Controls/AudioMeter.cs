/*
 * A vertical level meter that stacks blocks from the bottom of the control and fills them green up
 * to the current volume, with one optional red block marking a peak. Setting Volume or PeakVolume
 * maps the value from the Minimum to Maximum range onto a block index, and Paint compares each
 * block's index with those two. InitializeBlocks derives block size and count from the control's
 * size and must run before InitializeColors, which spreads the green shades over that count. Both
 * run again on every resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Fenletor.Controls
{
    public class AudioMeter : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.SuspendLayout();
            // 
            // AudioMeter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "AudioMeter";
            this.Size = new System.Drawing.Size(17, 105);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AudioMeter_Paint);
            this.Resize += new System.EventHandler(this.AudioMeter_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        public int SamplingDelay
        {
            get
            {
                return samplingDelay;
            }
            set
            {
                samplingDelay = value;
            }
        }
        public int FrameDelay
        {
            get
            {
                return frameDelay;
            }
            set
            {
                frameDelay = value;
            }
        }
        public int PeakVolume
        {
            get
            {
                return peakVolume;
            }
            set
            {
                // The peak index is not clamped and is not repainted here. A value at or above
                // Maximum gives an index of blockCount or more, so no block turns red.
                peakBlockLevel = ((value - minVisible) * blockCount) / (maxVisible - minVisible);
                peakVolume = value;
            }
        }
        public bool ShowPeakVolume
        {
            get
            {
                return showPeakVolume;
            }
            set
            {
                showPeakVolume = value;
            }
        }

        /// <summary>
        /// Changing the range does not recompute blockLevel or peakBlockLevel. They follow the new
        /// range only on the next Volume or PeakVolume set.
        /// </summary>
        public int Maximum
        {
            get
            {
                return maxVisible;
            }

            set
            {
                maxVisible = value;
            }
        }

        public int Minimum
        {
            get
            {
                return minVisible;
            }
            set
            {
                minVisible = value;
            }
        }        
        public int Volume
        {
            get
            {
                return volume;
            }
            set
            {
                // Values below Minimum become Minimum, values above Maximum become Maximum - 1,
                // and exactly Maximum is kept.
                if (value < Minimum)
                {
                    value = Minimum;
                }
                if (value > Maximum)
                {
                    value = Maximum - 1;
                }
                
                volume = value;

                // Integer scaling to a block index. With the range 0 to 32768 and 35 blocks, 16384
                // * 35 / 32768 = 17, so blocks 0 to 17 are lit. Volume 0 gives 0, so the bottom
                // block is still lit.
                blockLevel = ((volume - minVisible) * blockCount) / (maxVisible - minVisible);
                this.Invalidate();
            }
        }
        /// <summary>
        /// blockMargin is never assigned, so blocks sit edge to edge. A non-zero margin would
        /// reduce blockCount and shift every block in Paint.
        /// </summary>
        private int blockWidth, blockHeight, blockCount, blockMargin;
        private int maxVisible = 60, minVisible = 50;
        private int volume, blockLevel, peakBlockLevel, frameDelay = 10, samplingDelay = 100;
        private int greenValueMin, greenValueMax, greenValueIncrement;
        private int peakVolume;
        private bool showPeakVolume = true;
        public AudioMeter()
        {
            Minimum = 0;
            Maximum = 32768;
            // InitializeBlocks needs the 17x105 size that InitializeComponent sets, and
            // InitializeColors divides by the blockCount that InitializeBlocks computes.
            InitializeComponent();
            InitializeBlocks();
            InitializeColors();
        }
        private void InitializeColors()
        {
            greenValueMin = 150;
            greenValueMax = 250;
            // With 35 blocks, (250 - 150) / 35 = 2, so the shades run from 150 at the bottom to
            // 150 + 34 * 2 = 218 at the top.
            greenValueIncrement = (greenValueMax - greenValueMin) / blockCount;
        }

        private void InitializeBlocks()
        {
            this.blockWidth = this.Size.Width;
            // At the default 17x105 size: 51 / 14 = 3 px per block, giving 105 / 3 = 35 blocks.
            // At least 1 px, so a width below 5 px does not divide by zero below.
            this.blockHeight = Math.Max(1, 3 * this.blockWidth / 14);
            this.blockCount = this.Size.Height / (this.blockHeight + this.blockMargin);
            // A control shorter than one block would give 0 here. Forcing 1 keeps the division in
            // InitializeColors from failing.
            this.blockCount = this.blockCount == 0 ? 1 : this.blockCount;
        }

        private void AudioMeter_Paint(object sender, PaintEventArgs e)
        {
            Graphics graph = e.Graphics;
            // Index 0 is the bottom block, at y = 105 - 3 = 102 at the default size, and each step
            // moves up one block plus margin.
            int drawLocation = this.Size.Height - this.blockHeight;
            SolidBrush backBrush = new SolidBrush(Color.FromArgb(193, 220, 226));
            int i, gValue;
            for (i = 0; i < this.blockCount; i++)
            {
                // The peak test comes first, so the red block replaces the colour that block would
                // otherwise get.
                if (showPeakVolume && i == peakBlockLevel)
                {
                    using (SolidBrush peakBrush = new SolidBrush(Color.FromArgb(255, 0, 0)))
                        graph.FillRectangle(peakBrush, new Rectangle(0, drawLocation, this.blockWidth, this.blockHeight));
                }
                else if (i > blockLevel)
                {
                    graph.FillRectangle(backBrush, new Rectangle(0, drawLocation, this.blockWidth, this.blockHeight));
                }
                else
                {
                    gValue = greenValueMin + i * greenValueIncrement;
                    using (SolidBrush levelBrush = new SolidBrush(Color.FromArgb(50, gValue, 50)))
                        graph.FillRectangle(levelBrush, new Rectangle(0, drawLocation, this.blockWidth, this.blockHeight));
                }
                drawLocation -= this.blockHeight + this.blockMargin;
            }
            backBrush.Dispose();
        }

        /// <summary>
        /// blockLevel and peakBlockLevel keep values based on the old block count until Volume or
        /// PeakVolume is next set.
        /// </summary>
        private void AudioMeter_Resize(object sender, EventArgs e)
        {
            InitializeBlocks();
            InitializeColors();
        }
    }
}
