using System;
using Fenletor.CalvaZa.Capture;

namespace Fenletor.CalvaZa.Core.Media.Capture
{
    public class PeakLevelAudioHandler : IAudioHandler
    {
        public int Value { get { throw new NotImplementedException(); } }
        public int Peak { get { throw new NotImplementedException(); } }
    }
}
