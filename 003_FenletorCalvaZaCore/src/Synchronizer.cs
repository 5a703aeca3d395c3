using System;
using System.Drawing;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Synchronizes the slide show events of a recording with the time of its media.
    /// </summary>
    public class Synchronizer
    {
        public TimeSpan TimeMediaEnded
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string SaveCapture(ref Image image, double widthOverHeight)
        {
            throw new NotImplementedException();
        }

        public void SynchronizePowerPointSlide(Microsoft.Office.Interop.PowerPoint.Slide slide, string imagePath, TimeSpan time)
        {
            throw new NotImplementedException();
        }

        public void SynchronizePowerPointAnimation(Microsoft.Office.Interop.PowerPoint.Slide slide, string imagePath, TimeSpan time)
        {
            throw new NotImplementedException();
        }

        public void SynchronizePrompterTranscription(int slideId, int transcriptId, TimeSpan time)
        {
            throw new NotImplementedException();
        }
    }
}
