using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using DirectShowLib;
using Xunit;
using Fenletor.CalvaZa.Capture.DirectShow;
using Fenletor.CalvaZa.Capture.DirectShow.Format;
using Fenletor.CalvaZa.Capture.DirectShow.Format.Mp4;
using Fenletor.CalvaZa.Core.Media.Capture;
using Fenletor.CalvaZa.DirectShow;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// The DirectShow capture engine, where it runs without COM: the audio level meter, the
    /// settings the engine hands to the output format, and the input sizes a camera offers.
    /// </summary>
    public class CaptureEngineTests
    {
        [Fact]
        public void PeakLevelIsTheLoudestSampleAndItsPeakIsHeld()
        {
            PeakLevelAudioHandler handler = new PeakLevelAudioHandler();
            handler.FrameGrabbed(new short[] { 100, 0, -2000, 0 }, new short[] { 0, 1500, 0, -30 });
            Assert.Equal(2000, handler.Value);
            Assert.Equal(2000, handler.Peak);

            // -32768 stays on the meter, whose top is 32767.
            handler.FrameGrabbed(new short[] { short.MinValue, 0 }, new short[] { 0, 10 });
            Assert.Equal(short.MaxValue, handler.Value);

            handler.FrameGrabbed(new short[] { 300, 0 }, new short[] { 0, -200 });
            Assert.Equal(300, handler.Value);
            Assert.Equal(short.MaxValue, handler.Peak);

            Thread.Sleep(PeakLevelAudioHandler.PeakHoldTime + 100);
            handler.FrameGrabbed(new short[] { 300, 0 }, new short[] { 0, -200 });
            Assert.Equal(300, handler.Peak);
        }

        [Fact]
        public void EngineHandsTheCapturedStreamsToTheOutputFormat()
        {
            string file = Path.GetTempFileName();
            DirectShowCapture capture = new DirectShowCapture();
            capture.SetOutputFilename(file, true);
            Assert.False(File.Exists(file));

            Mp4DirectShowOutputFormat mp4 = new Mp4DirectShowOutputFormat();
            capture.SetOutputFormat(mp4);
            capture.CaptureVideo = true;
            capture.CaptureAudio = true;
            capture.SetOutputFrameSize(new Size(320, 240));
            capture.SetOutputVideoBitrate(500);
            capture.SetOutputFrameRate(15);
            capture.SetOutputAudioBitrate(96);
            capture.ConfigureOutputFormat();
            Assert.Equal(".mp4", capture.GetOutputFileExtension());
            Assert.Equal(file, Field(mp4, "outputFilename"));
            Assert.Equal(new object[] { true, 500, new Size(320, 240), 15.0 },
                Fields(mp4, "videoConfigured", "videoBitrate", "frameSize", "frameRate"));
            // Audio not given by the caller: 44.1 kHz, 16 bits, stereo.
            Assert.Equal(new object[] { true, 96, 44100, (short) 16, 2 },
                Fields(mp4, "audioConfigured", "audioBitrate", "samplingRate", "samplingSize", "channels"));

            // An audio format takes no video settings; audio not captured is not configured.
            AacDirectShowOutputFormat aac = new AacDirectShowOutputFormat();
            capture.SetOutputFormat(aac);
            capture.ConfigureOutputFormat();
            Assert.Equal(new object[] { false, true }, Fields(aac, "videoConfigured", "audioConfigured"));
            mp4 = new Mp4DirectShowOutputFormat();
            capture.SetOutputFormat(mp4);
            capture.CaptureAudio = false;
            capture.ConfigureOutputFormat();
            Assert.Equal(new object[] { true, false }, Fields(mp4, "videoConfigured", "audioConfigured"));
        }

        [Fact]
        public void InputSizesAreDistinctAndSortedByHeightThenWidth()
        {
            VideoCapabilities caps = new VideoCapabilities(new FakeStreamConfig(
                new Size(1280, 720), new Size(640, 480), new Size(1024, 768),
                new Size(320, 240), new Size(640, 480), new Size(800, 600)));
            Assert.Equal(new[] { new Size(320, 240), new Size(640, 480), new Size(800, 600), new Size(1280, 720), new Size(1024, 768) },
                caps.InputSizes);
        }

        private static object Field(DirectShowOutputFormat format, string name)
        {
            return typeof(DirectShowOutputFormat).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(format);
        }

        private static object[] Fields(DirectShowOutputFormat format, params string[] names)
        {
            return Array.ConvertAll(names, name => Field(format, name));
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

            public int GetNumberOfCapabilities(out int piCount, out int piSize)
            {
                piCount = sizes.Length;
                piSize = Marshal.SizeOf(typeof(VideoStreamConfigCaps));
                return 0;
            }

            public int GetStreamCaps(int iIndex, out AMMediaType ppmt, IntPtr pSCC)
            {
                ppmt = new AMMediaType();
                VideoStreamConfigCaps caps = new VideoStreamConfigCaps();
                caps.InputSize = sizes[iIndex];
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
