using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Fenletor.Controls;
using Fenletor.CalvaZa.Core.View;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// The drawn controls of the dialogs: the transparency slider and the volume meter of the
    /// capture test (job 13).
    /// </summary>
    public class ControlsTests
    {
        /// <summary>
        /// What the mouse does to a child control, through its protected On* method.
        /// </summary>
        private static void Raise(Control control, string handler, int x)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 8, 0) });
        }

        [Fact]
        public void TrackbarValueFollowsTheDraggedSlider()
        {
            using (TransparencyTrackbarControl trackbar = new TransparencyTrackbarControl())
            {
                // Margins of 20: the slider's left runs from 20 to 206, the middle is 113.
                Control slider = trackbar.Controls[0];
                trackbar.Width = 20 + 186 + slider.Width + 20;
                trackbar.Minimum = -100;
                Assert.Equal(113, slider.Left);
                Raise(slider, "OnMouseDown", 8);
                Raise(slider, "OnMouseMove", 8 + 47);
                Assert.Equal(51, trackbar.Value);

                // Near the right end the slider goes on following the mouse.
                Raise(slider, "OnMouseMove", 8 + 35);
                Assert.Equal(195, slider.Left);
                Assert.Equal(88, trackbar.Value);
            }
        }

        [Fact]
        public void AudioMeterDrawsAtAnyWidth()
        {
            using (AudioMeter meter = new AudioMeter())
            using (Bitmap bitmap = new Bitmap(17, 105))
            {
                meter.Width = 4;
                meter.Volume = 16384;
                meter.DrawToBitmap(bitmap, new Rectangle(0, 0, 4, 105));
                Assert.Equal(Color.FromArgb(50, 150, 50).ToArgb(), bitmap.GetPixel(1, 100).ToArgb());
            }
        }
    }
}
