using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fenletor.CalvaZa.Core.SettingsAddon;
using Fenletor.CalvaZa.Core.Transcripts;
using Fenletor.CalvaZa.WPF;

namespace Fenletor.CalvaZa.Core.View
{
    /// <summary>
    /// Opens the preview and prompter windows, and places them from AddonWindowsSettings. The
    /// windows are created only inside the Open methods, so this class loads where WPF does not.
    /// </summary>
    public static class AddInWindows
    {
        /// <summary>
        /// Room left for a window's frame when it is put against the edge of a screen.
        /// </summary>
        private const int FrameMargin = 30;

        public static IAddInWindow OpenFeedbackWindow()
        {
            return new FeedbackWindow();
        }

        /// <summary>
        /// The prompter with the options of TranscriptSettings. There is no setting for a TCP hook,
        /// so it is off.
        /// </summary>
        public static IAddInWindow OpenTranscriptWindow()
        {
            TimecoderAddIn addIn = TimecoderAddIn.GetInstance();
            TranscriptSettings settings = addIn.settings.transcriptSettings;
            TranscriptConfigurer configurer = new TranscriptConfigurer(addIn.currentPowerpointApplication, Configurer.currentProduct,
                addIn.synchronization != null, settings.TranscriptMirror, settings.InsertLineBreaks, settings.InsertBold,
                settings.InsertHighline, settings.TranscriptFullscreen, settings.TranscriptScreenNumber, settings.TranscriptFontSize,
                (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(settings.highlightColor),
                settings.TranscriptShowButtons, false, "");
            return new TranscriptWindow(configurer, new PrompterSteps(addIn.currentPowerpointApplication));
        }

        /// <summary>
        /// The working areas of the screens, the primary screen's first.
        /// </summary>
        public static Rectangle[] GetWorkingAreas()
        {
            return new[] { Screen.PrimaryScreen.WorkingArea }.Concat(Screen.AllScreens.Select(s => s.WorkingArea)).ToArray();
        }

        /// <summary>
        /// The preview has the size kept in the settings (the size of the captured video); it is
        /// at the place kept there while that place is on a screen, else in the bottom right corner
        /// of the primary screen (workingAreas[0]).
        /// </summary>
        public static Rectangle GetFeedbackWindowBounds(AddonWindowsSettings settings, Rectangle[] workingAreas)
        {
            Rectangle bounds = new Rectangle((int)settings.FeedbackWindowLeft, (int)settings.FeedbackWindowTop,
                (int)settings.FeedbackWindowWidth, (int)settings.FeedbackWindowHeight);
            if (!IsPlaced(bounds, workingAreas))
                bounds.Location = new Point(workingAreas[0].Right - bounds.Width - FrameMargin, workingAreas[0].Bottom - bounds.Height - FrameMargin);
            return bounds;
        }

        /// <summary>
        /// The prompter is at the place and size kept in the settings while that place is on a
        /// screen; else at the top of the primary screen, in its middle, taking the kept percentages
        /// of the screen up to the kept maximum size.
        /// </summary>
        public static Rectangle GetPrompterWindowBounds(AddonWindowsSettings settings, Rectangle[] workingAreas)
        {
            Rectangle bounds = new Rectangle((int)settings.PrompterWindowLeft, (int)settings.PrompterWindowTop,
                (int)settings.PrompterWindowWidth, (int)settings.PrompterWindowHeight);
            if (IsPlaced(bounds, workingAreas))
                return bounds;
            Rectangle area = workingAreas[0];
            int width = System.Math.Min(area.Width * settings.PrompterWindowWidthPercentage / 100, settings.PrompterWindowMaxWidth);
            int height = System.Math.Min(area.Height * settings.PrompterWindowHeightPercentage / 100, settings.PrompterWindowMaxHeight);
            return new Rectangle(area.Left + (area.Width - width) / 2, area.Top, width, height);
        }

        /// <summary>
        /// A place was kept (-1, -1 is none yet) and the window's top left corner is on a screen,
        /// which is not so when the screen it was on is gone.
        /// </summary>
        private static bool IsPlaced(Rectangle bounds, Rectangle[] workingAreas)
        {
            return !(bounds.Left == -1 && bounds.Top == -1) && workingAreas.Any(a => a.Contains(bounds.Location));
        }
    }
}
