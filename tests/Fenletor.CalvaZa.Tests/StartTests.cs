/*
 * Checks the add-in as loaded by the shared PowerPoint fixture: it holds the fixture's
 * application, reports the 2007 version, has written its log and settings file, and exposes its
 * automation object through COMAddIns. It then drives the ribbon: the button states on a machine
 * with no capture device and during recording, the keyword check box writing straight to the
 * settings XML, and Next inserting a mark into the focused notes box. Tests that toggle state
 * toggle it back so the fixture ends as it began.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Utils.File;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// Jobs 1, 2, 7 and 8: the add-in starts in PowerPoint, its ribbon follows it, the Synchronize
    /// check boxes write the settings and Next pastes the prompter's mark.
    /// </summary>
    [Collection("PowerPoint")]
    public class StartTests
    {
        private readonly PowerPointFixture powerPoint;

        public StartTests(PowerPointFixture powerPoint)
        {
            this.powerPoint = powerPoint;
        }

        private static string SettingsFile
        {
            // The path is computed on each read from the user data folder.
            get { return Path.Combine(DirectoryTools.GetUserDataPath(), "SettingsFenletorMakerAddon.xml"); }
        }

        [Fact]
        public void AddInStartsWithPowerPointAndWritesItsLogAndSettings()
        {
            Assert.Same(powerPoint.PowerPoint, powerPoint.AddIn.currentPowerpointApplication);
            Assert.Equal(Core.Enum.Enums.AddonVersion.Version2007, TimecoderAddIn.version);
            Assert.Contains("Add-in started.", File.ReadAllText(Path.Combine(DirectoryTools.GetUserDataPath(), "Timecoder.log")));
            Assert.True(File.Exists(SettingsFile));
            // COMAddIns.Item takes its key by ref object, so the ProgID is held in an object
            // variable.
            object progId = "Fenletor.CalvaZa.Office2007";
            Assert.IsType<Core.Interop.TimecoderAutomation>(powerPoint.PowerPoint.COMAddIns.Item(ref progId).Object);
        }

        [Fact]
        public void RibbonTabFollowsTheAddInStates()
        {
            Office2007.Ribbon ribbon = powerPoint.Ribbon;
            Assert.Equal("Fenletor Maker", ribbon.tabTimecoder.Label);
            // No capture device on this machine: both record buttons stay off.
            Assert.False(ribbon.btnRecordVideo.Enabled);
            Assert.False(ribbon.btnRecordAudio.Enabled);
            Assert.True(ribbon.btnImportMedia.Enabled);

            // RecordingStarted turns Options and Help off. AllButtonsActivated restores them, so
            // later tests find Options enabled.
            ribbon.ribbon_SetButtonsState(TimecoderAddIn.ButtonsStates.RecordingStarted);
            Assert.False(ribbon.btnOptions.Enabled);
            Assert.False(ribbon.btnHelp.Enabled);
            ribbon.ribbon_SetButtonsState(TimecoderAddIn.ButtonsStates.AllButtonsActivated);
            Assert.True(ribbon.btnOptions.Enabled);
        }

        [Fact]
        public void SynchronizeCheckBoxesWriteTheSettingsFile()
        {
            Office2007.Ribbon ribbon = powerPoint.Ribbon;
            // The value is kept first. The two clicks flip it and then restore it, and the file is
            // reread after each click.
            bool keywords = ribbon.chkImportKeyword.Checked;
            powerPoint.Click(ribbon.chkImportKeyword);
            XmlDocument saved = new XmlDocument();
            saved.LoadXml(File.ReadAllText(SettingsFile));
            Assert.Equal((!keywords).ToString().ToLower(), saved.SelectSingleNode("//slideSettings/synchronizeKeywords").InnerText);

            powerPoint.Click(ribbon.chkImportKeyword);
            saved.LoadXml(File.ReadAllText(SettingsFile));
            Assert.Equal(keywords.ToString().ToLower(), saved.SelectSingleNode("//slideSettings/synchronizeKeywords").InnerText);
        }

        [Fact]
        public void NextPastesTheMarkWhereTheKeyboardFocusIs()
        {
            TextBox notes = powerPoint.Window.NotesBox;
            // The notes window is activated, focused and given a caret at the end, so the mark is
            // appended instead of replacing a selection.
            powerPoint.Window.Activate();
            notes.Focus();
            notes.Select(notes.TextLength, 0);
            string before = notes.Text;
            powerPoint.Click(powerPoint.Ribbon.btnNext);
            // Polls up to 20 times at 50 ms, about one second, pumping messages with DoEvents,
            // because the text may change only after queued messages are processed.
            for (int i = 0; i < 20 && notes.Text == before; i++)
            {
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();
            }
            // The text must be exactly the old text followed by the mark, with nothing else added.
            Assert.Equal(before + "<NEXT>", notes.Text);
        }
    }
}
