/*
 * Holds video and audio bit rates plus a capture resolution with a frame-rate range. A resolution
 * can be built from a width-by-height string such as "1280x720" or from numbers. ToString turns it
 * back into that string form.
 */
using System;

namespace Fenletor.CalvaZa.Core.VideoEditing.FFmpegCapture {
    class CaptureSettings {

        public class Resolution {
            public int width = 0;
            public int height = 0;
            public int fpsMin = 25;
            public int fpsMax = 30;

            public Resolution(string str, int fpsMin, int fpsMax) {
                this.fpsMin = fpsMin;
                this.fpsMax = fpsMax;
                // Splits on lowercase 'x' only. "1280x720" gives 1280 and 720. A string with no
                // 'x', such as "" or "1280X720", leaves both values at 0. Parts after the second
                // are ignored, and a non-numeric part makes int.Parse throw FormatException.
                string[] s = str.Split('x');
                if (s.Length > 1) {
                    width = int.Parse(s[0]);
                    height = int.Parse(s[1]);                
                }
            }

            public Resolution(int width, int height, int fpsMin, int fpsMax) {
                this.width = width;
                this.height = height;
                this.fpsMin = fpsMin;
                this.fpsMax = fpsMax;
            }

            public override string ToString() {
                // A zero in either dimension gives an empty string, so a 0x0 resolution survives a
                // round trip through the string constructor.
                if (width == 0 || height == 0) return (string.Empty);
                return width.ToString() + 'x' + height.ToString();
            }
        }

        public Resolution resolution;
        public int videoBitRate;
        public int audioBitRate;

        public CaptureSettings() {
            // Defaults to no resolution (0x0), a range of 25 to 30 fps, and bit rates of 204 and
            // 128.
            this.resolution = new Resolution(0, 0, 25, 30);
            this.videoBitRate = 204;
            this.audioBitRate = 128;
        }

        public CaptureSettings(int videoBitRate, int audioBitRate, string res, int fpsMin, int fpsMax) {
            this.resolution = new Resolution(res, fpsMin, fpsMax);
            this.videoBitRate = videoBitRate;
            this.audioBitRate = audioBitRate;
        }
    }
}
