/*
 * Records, at an absolute time, a transcript for a slide by their identifiers, which stay fixed
 * after construction.
 */
using System;
namespace Fenletor.CalvaZa.Core
{
    public class TranscriptEvent : Event
    {
        private int slideId;
        private int transcriptId;

        public int SlideId
        {
            get { return this.slideId; }
        }

        public int TranscriptId
        {
            get { return this.transcriptId; }
        }

        /// <summary>
        /// Reads only the Identifier of each object, so a null slide or transcript throws and no
        /// reference to either is kept.
        /// </summary>
        public TranscriptEvent(TimeSpan absoluteTime, Slide slide, Transcript transcript)
            : base(absoluteTime, EventType.Transcript)
        {
            this.slideId = slide.Identifier;
            this.transcriptId = transcript.Identifier;
        }

        public TranscriptEvent(TimeSpan absoluteTime, int slideId, int transcriptId)
            : base(absoluteTime, EventType.Transcript)
        {
            this.slideId = slideId;
            this.transcriptId = transcriptId;
        }
    }
}
