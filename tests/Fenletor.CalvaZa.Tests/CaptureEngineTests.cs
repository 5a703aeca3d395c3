/*
 * Drives parts of the DirectShow capture engine with hand-made input and checks what comes out.
 * Level meter frames are plain short arrays, the grabber gets a native buffer through its sample
 * callback, and a fake stream config stands in for a camera pin. Nothing here needs a device: the
 * grabber is built from nulls and only its callback path is used. The profile test saves under a
 * unique name and deletes it again. The peak test sleeps past the hold time, so it takes at least
 * that long.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using DirectShowLib;
using Xunit;
using Fenletor.CalvaZa.Capture.DirectShow;
using Fenletor.CalvaZa.Core.Capture.Profile;
using Fenletor.CalvaZa.Core.Media.Capture;
using Fenletor.CalvaZa.DirectShow;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// The DirectShow capture engine, where it runs without COM: the audio level meter, the
    /// audio grabber's channels, the input sizes a camera offers and the encoding profiles a
    /// user saves.
    /// </summary>
    public class CaptureEngineTests
    {
        [Fact]
        public void PeakLevelIsTheLoudestSampleAndItsPeakIsHeld()
        {
            PeakLevelAudioHandler handler = new PeakLevelAudioHandler();
            // The loudest magnitude over both channels is that of -2000, above 1500 and 100, so
            // the test expects Value and Peak to be 2000.
            handler.FrameGrabbed(new short[] { 100, 0, -2000, 0 }, new short[] { 0, 1500, 0, -30 });
            Assert.Equal(2000, handler.Value);
            Assert.Equal(2000, handler.Peak);

            // -32768 stays on the meter, whose top is 32767.
            handler.FrameGrabbed(new short[] { short.MinValue, 0 }, new short[] { 0, 10 });
            // Negating -32768 in 16 bits gives -32768 again, so this expected value checks that
            // the level is clamped to 32767 rather than wrapped.
            Assert.Equal(short.MaxValue, handler.Value);

            // A quieter frame lowers Value to 300 at once, but Peak keeps the earlier 32767
            // because the hold time has not passed.
            handler.FrameGrabbed(new short[] { 300, 0 }, new short[] { 0, -200 });
            Assert.Equal(300, handler.Value);
            Assert.Equal(short.MaxValue, handler.Peak);

            // Waiting 100 ms past PeakHoldTime lets the held peak expire, so the next frame's 300
            // becomes Peak.
            Thread.Sleep(PeakLevelAudioHandler.PeakHoldTime + 100);
            handler.FrameGrabbed(new short[] { 300, 0 }, new short[] { 0, -200 });
            Assert.Equal(300, handler.Peak);
        }

        [Fact]
        public void GrabbedAudioIsSplitIntoItsChannels()
        {
            short[] left = null, right = null;
            IntPtr buffer = Marshal.AllocHGlobal(10);
            using (DirectShowAudioGrabber grabber = new DirectShowAudioGrabber(null, null, null, false, false))
            {
                grabber.FrameGrabbed += (l, r) => { left = l; right = r; };
                // Five 16-bit samples, an odd count.
                Marshal.Copy(new short[] { 1, -2, 3, -4, 5 }, 0, buffer, 5);
                ((ISampleGrabberCB) grabber).BufferCB(0, buffer, 10);
            }
            Marshal.FreeHGlobal(buffer);
            // Samples alternate left and right, so indexes 0, 2 and 4 give 1, 3 and 5, and indexes
            // 1 and 3 give -2 and -4; the odd count leaves the left channel one sample longer.
            Assert.Equal(new short[] { 1, 3, 5 }, left);
            Assert.Equal(new short[] { -2, -4 }, right);
        }

        [Fact]
        public void InputSizesAreDistinctAndSortedByHeightThenWidth()
        {
            VideoCapabilities caps = new VideoCapabilities(new FakeStreamConfig(
                new Size(1280, 720), new Size(640, 480), new Size(1024, 768),
                new Size(320, 240), new Size(640, 480), new Size(800, 600)));
            // Height decides the order (240, 480, 600, 720, 768), so 1280x720 precedes the
            // narrower 1024x768, and the second 640x480 is dropped.
            Assert.Equal(new[] { new Size(320, 240), new Size(640, 480), new Size(800, 600), new Size(1280, 720), new Size(1024, 768) },
                caps.InputSizes);
        }

        [Fact]
        public void SavedProfileLoadsAndCanBeDeleted()
        {
            ProfileManager manager = new ProfileManager();
            EncodingProfile profile = new EncodingProfile() { name = "talk-" + Guid.NewGuid().ToString("N") };
            manager.Save(profile);
            // Single throws unless exactly one loaded profile has this name, so this line is also
            // the check that Save stored it.
            EncodingProfile loaded = manager.LoadAll().Single(p => p.name == profile.name);

            manager.Delete(loaded);
            Assert.DoesNotContain(manager.LoadAll(), p => p.name == profile.name);
        }

        /// <summary>
        /// A capture pin offering the given input sizes, one capability each.
        /// </summary>
        private class FakeStreamConfig : IAMStreamConfig
        {
            private readonly Size[] sizes;

            public FakeStreamConfig(params Size[] sizes)
            {
                this.sizes = sizes;
            }

            /// <summary>
            /// Reports one capability per size, and the size of a VideoStreamConfigCaps as the
            /// buffer the caller must pass as pSCC.
            /// </summary>
            public int GetNumberOfCapabilities(out int piCount, out int piSize)
            {
                piCount = sizes.Length;
                piSize = Marshal.SizeOf(typeof(VideoStreamConfigCaps));
                return 0;
            }

            /// <summary>
            /// Fills only InputSize of the caps at pSCC, leaving the other fields zero, and returns
            /// an empty media type. An iIndex at or past the count throws IndexOutOfRangeException.
            /// </summary>
            public int GetStreamCaps(int iIndex, out AMMediaType ppmt, IntPtr pSCC)
            {
                ppmt = new AMMediaType();
                VideoStreamConfigCaps caps = new VideoStreamConfigCaps();
                caps.InputSize = sizes[iIndex];
                // false because pSCC holds no earlier structure whose fields would need freeing.
                Marshal.StructureToPtr(caps, pSCC, false);
                return 0;
            }

            public int SetFormat(AMMediaType pmt)
            {
                throw new NotSupportedException();
            }

            public int GetFormat(out AMMediaType pmt)
            {
                throw new NotSupportedException();
            }
        }
    }
}
