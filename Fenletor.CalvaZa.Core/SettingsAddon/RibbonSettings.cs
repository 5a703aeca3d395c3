namespace Fenletor.CalvaZa.Core.SettingsAddon
{
	/// <summary>
	/// Represents the configuration of the ribbon.
	/// </summary>
	public class RibbonSettings
	{
		/// <summary>
		/// A boolean value indicating if the help group must be displayed or not at startup.
		/// </summary>
		public bool DisplayHelp;
		/// <summary>
		/// A boolean value indicating if the video group must be displayed or not at startup.
		/// </summary>
		public bool DisplayVideoGroup;
		/// <summary>
		/// A boolean value indicating if the prompter group must be displayed or not at startup.
		/// </summary>
		public bool DisplayPrompterGroup;
		/// <summary>
		/// A boolean value indicating if the export group must be displayed or not at startup.
		/// </summary>
		public bool DisplayExportGroup;
		/// <summary>
		/// A boolean value indicating if the synchronize group must be displayed or not at startup.
		/// </summary>
		public bool DisplaySynchronizationGroup;
		/// <summary>
		/// A boolean value indicating if the import group must be displayed or not at startup.
		/// </summary>
		public bool DisplayImport;
		/// <summary>
		/// A boolean value indicating if the audio record must be displayed or not at startup.
		/// </summary>
		public bool DisplayAudioRecord;
		/// <summary>
		/// A boolean value indicating if the video record must be displayed or not at startup.
		/// </summary>
		public bool DisplayVideoRecord;
		/// <summary>
		/// A boolean value indicating if the camera preview must be displayed or not at startup.
		/// </summary>
		public bool DisplayFeedbackWindow;
		/// <summary>
		/// A boolean value indicating if the transcript window must be displayed or not at startup.
		/// </summary>
		public bool DisplayTranscriptWindow;


		/// <summary>
		/// Creates a new ribbon configuration with default values.
		/// </summary>
		public RibbonSettings()
		{
			// Every group and button defaults to visible; only the transcript window and the
			// camera preview start hidden, so a fresh configuration shows the full ribbon without
			// extra windows.
			this.DisplayHelp = true;
			this.DisplayVideoGroup = true;
			this.DisplayPrompterGroup = true;
			this.DisplayExportGroup = true;
			this.DisplaySynchronizationGroup = true;
			this.DisplayImport = true;
			this.DisplayAudioRecord = true;
			this.DisplayVideoRecord = true;
			this.DisplayTranscriptWindow = false;
			this.DisplayFeedbackWindow = false;
		}

		/// <summary>
		/// Creates a new ribbon configuration
		/// </summary>
		/// <param name="DisplayHelp">Whether the the help group must be displayed or not at startup.</param>
		/// <param name="DisplayVideoGroup">Whether the video group must be displayed or not at startup.</param>
		/// <param name="DisplayPrompterGroup">Whether the prompter group must be displayed or not at startup.</param>
		/// <param name="DisplayExportGroup">Whether the export group must be displayed or not at startup.</param>
		/// <param name="DisplaySynchronizationGroup">Whether the synchronize group must be displayed or not at startup.</param>
		/// <param name="DisplayImport">Whether the import group must be displayed or not at startup.</param>
		/// <param name="DisplayAudioRecord">Whether the audio record must be displayed or not at startup.</param>
		/// <param name="DisplayVideoRecord">Whether the video record must be displayed or not at startup.</param>
		/// <param name="DisplayFeedbackWindow">Whether the camera preview must be displayed or not at startup.</param>
		/// <param name="DisplayTranscriptWindow">Whether the transcript window must be displayed or not at startup.</param>
		public RibbonSettings(bool DisplayHelp,bool DisplayVideoGroup,bool DisplayPrompterGroup,bool DisplayExportGroup,bool DisplaySynchronizationGroup,bool DisplayImport,bool DisplayAudioRecord,bool DisplayVideoRecord,bool DisplayFeedbackWindow, bool DisplayTranscriptWindow)
		{
			// Each field is copied straight from its parameter with no validation, so any
			// combination of flags, including all false, is accepted as given.
			this.DisplayHelp = DisplayHelp;
			this.DisplayVideoGroup = DisplayVideoGroup;
			this.DisplayPrompterGroup = DisplayPrompterGroup;
			this.DisplayExportGroup = DisplayExportGroup;
			this.DisplaySynchronizationGroup = DisplaySynchronizationGroup;
			this.DisplayImport = DisplayImport;
			this.DisplayAudioRecord = DisplayAudioRecord;
			this.DisplayVideoRecord = DisplayVideoRecord;
			// The transcript and feedback flags are assigned in the reverse order of their
			// parameters; as these are plain field writes the order has no effect, but callers
			// must still pass the feedback flag before the transcript flag.
			this.DisplayTranscriptWindow = DisplayTranscriptWindow;
			this.DisplayFeedbackWindow = DisplayFeedbackWindow;
		}
	}
}
