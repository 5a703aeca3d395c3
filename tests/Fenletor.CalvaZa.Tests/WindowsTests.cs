/*
 * Runs a slide show in the fixture's PowerPoint and follows PrompterSteps, which holds the current
 * slide's transcripts and a current index into them. A started Synchronizer is set as the add-in's
 * synchronization while the show runs. The show's own Next moves both the slide and the step,
 * while the steps' Next and Previous stay inside the list. The show is always exited and the
 * synchronizer detached, and then its timecodes are searched for TranscriptEvent keys.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Transcripts;
using Interop = Microsoft.Office.Interop.PowerPoint;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// Job 15: what the prompter window rests on (the window is WPF).
    /// </summary>
    [Collection("PowerPoint")]
    public class WindowsTests
    {
        private readonly PowerPointFixture powerPoint;

        public WindowsTests(PowerPointFixture powerPoint)
        {
            this.powerPoint = powerPoint;
        }

        [Fact]
        public void PrompterStepsFollowTheSlideShowAndTheNextMarks()
        {
            Interop.Presentation deck = powerPoint.PowerPoint.ActivePresentation;
            // During a recording, each transcript reached is an event of its slide.
            Synchronizer recording = new Synchronizer(new DirectoryInfo(Path.GetTempPath()), new DirectoryInfo(Path.GetTempPath()), 0);
            recording.Start(DateTime.Now.TimeOfDay);
            powerPoint.AddIn.synchronization = recording;
            // Declared outside the try so the checks after the using block can use it; it stays -1
            // only if the slide click is never reached.
            int afterMark = -1;
            using (PrompterSteps steps = new PrompterSteps(powerPoint.PowerPoint))
            {
                deck.SlideShowSettings.Run();
                Interop.SlideShowView view = deck.SlideShowWindow.View;
                try
                {
                    Assert.Equal(1, steps.SlideId);
                    Assert.Equal(0, steps.Current);
                    Assert.StartsWith("Welcome everyone", steps.Transcripts[0]);
                    // At index 0, Previous leaves Current at 0.
                    steps.Previous();
                    Assert.Equal(0, steps.Current);

                    // The slide's click goes to the text after its <NEXT> mark.
                    view.Next();
                    afterMark = steps.Current;
                    Assert.StartsWith("Look at the camera", steps.Transcripts[afterMark]);
                    steps.Previous();
                    Assert.Contains("easy", steps.Transcripts[steps.Current]);
                    // Ten calls are more than the list needs, and Current stops at the last index,
                    // Count - 1.
                    for (int i = 0; i < 10; i++)
                        steps.Next();
                    Assert.Equal(steps.Transcripts.Count - 1, steps.Current);

                    view.Next();
                    Assert.Equal(2, steps.SlideId);
                    Assert.Equal(0, steps.Current);
                    view.Next();
                    Assert.Equal(3, steps.SlideId);
                    Assert.Empty(steps.Transcripts);
                    // A slide without transcripts gives an empty list and Current -1.
                    Assert.Equal(-1, steps.Current);
                }
                finally
                {
                    // Runs even when an assertion fails, so no show keeps running and the add-in
                    // does not keep this synchronizer.
                    view.Exit();
                    powerPoint.AddIn.synchronization = null;
                }
                // Once the show has exited, the transcript list is empty.
                Assert.Empty(steps.Transcripts);
            }
            TranscriptEvent[] events = recording.GetTimecodes().Keys.OfType<TranscriptEvent>().ToArray();
            // TranscriptId is one-based while Current is zero-based: if the mark led to index 1,
            // the event has TranscriptId 2. Likewise slide 2's first transcript, index 0, is
            // TranscriptId 1.
            Assert.Contains(events, e => e.SlideId == 1 && e.TranscriptId == afterMark + 1);
            Assert.Contains(events, e => e.SlideId == 2 && e.TranscriptId == 1);
        }
    }
}
