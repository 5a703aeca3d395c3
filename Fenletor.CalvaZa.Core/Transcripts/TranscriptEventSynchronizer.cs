/*
 * Synchronizes prompter transcripts. It captures nothing at construction and overrides only the
 * three-argument Synchronize, which forwards slide, transcript and time to the synchronizer.
 * Dispose has nothing to release.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Core.Transcripts
{
    class TranscriptEventSynchronizer : EventSynchronizer
    {
        #region methods

        public TranscriptEventSynchronizer(ref Synchronizer sync, ref SlideShowWindow wn)
            : base(ref sync, wn.View.Slide)
        {
        }

        public override void Synchronize(int slideID, int transcriptID, TimeSpan time)
        {
            synchronization.SynchronizePrompterTranscription(slideID, transcriptID, time);
        }

        public override void Dispose()
        {
            //nothing.
        }
        #endregion
    }
}
