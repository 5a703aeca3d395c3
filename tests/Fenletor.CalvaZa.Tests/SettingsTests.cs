/*
 * Opens the add-in's options dialog on different pages inside the shared PowerPoint fixture. It
 * checks both the live state (ribbon, panels, settings objects) and the XML file that saving
 * writes under the user data path. The integer given to SettingsForm picks the page: 1 for
 * capture, 2 for record events, 3 for the export check box and 4 for the prompter. Controls are
 * reached by name only. Tests that change shared add-in state put a known state back before they
 * end, because xUnit runs the "PowerPoint" collection one test at a time on one fixture.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Fenletor.CalvaZa.Capture;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Transcripts;
using Fenletor.CalvaZa.Core.Utils.File;
using Fenletor.CalvaZa.Core.View;
using Fenletor.CalvaZa.Core.View.Capture;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// Job 13: the options dialog, its pages and what they save.
    /// </summary>
    [Collection("PowerPoint")]
    public class SettingsTests
    {
        /// <summary>
        /// xUnit injects one fixture for the whole collection, so what these tests change is seen
        /// by the other classes that use it.
        /// </summary>
        private readonly PowerPointFixture powerPoint;

        public SettingsTests(PowerPointFixture powerPoint)
        {
            this.powerPoint = powerPoint;
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // The search covers nested containers. A missing or renamed control gives an empty
            // array, so the test fails here with an index error.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static XmlDocument SavedSettings()
        {
            XmlDocument saved = new XmlDocument();
            // The file is read fresh on every call, so the result is whatever the last save wrote.
            saved.LoadXml(File.ReadAllText(Path.Combine(DirectoryTools.GetUserDataPath(), "SettingsFenletorMakerAddon.xml")));
            return saved;
        }

        [Fact]
        public void OkSavesThePagesAndTheRibbonFollowsAtOnce()
        {
            // False comes first and true second, so the group is checked being hidden and then
            // shown, whatever state it started in.
            foreach (bool shown in new[] { false, true })
            {
                SettingsForm form = new SettingsForm(powerPoint.AddIn, 3);
                // The check box is set and OK is clicked only once the form is displayed. The
                // asserts below then read the ribbon and the file right after ShowSettingsDialog
                // returns.
                form.Shown += (s, e) =>
                {
                    Find<CheckBox>(form, "chkFixExport").Checked = shown;
                    Find<Button>(form, "btnOk").PerformClick();
                };
                powerPoint.AddIn.ShowSettingsDialog(form);

                Assert.Equal(shown, powerPoint.Ribbon.grpExport.Visible);
                // The saved value is a lower-case boolean, "true" or "false", hence ToLower.
                Assert.Equal(shown.ToString().ToLower(), SavedSettings().SelectSingleNode("//ribbonSettings/DisplayExportGroup").InnerText);
            }
        }

        [Fact]
        public void CapturePageShowsItsNoDevicePanelsHere()
        {
            using (SettingsForm form = new SettingsForm(powerPoint.AddIn, 1))
            {
                // Show, not ShowDialog, lets the test go on. Visible reads false on a control
                // whose form is not shown.
                form.Show();
                // With no capture device present, both no-device panels show and Test stays off.
                Assert.True(Find<Panel>(form, "plNoVideoDevice").Visible);
                Assert.True(Find<Panel>(form, "plNoAudioDevice").Visible);
                Assert.False(Find<Button>(form, "btnTest").Enabled);
            }
        }

        /// <summary>
        /// A camera or microphone, with or without DV.
        /// </summary>
        private class Device : IVideoDevice, IAudioDevice
        {
            /// <summary>
            /// The single flag decides both the DV answer and the name. Because it implements both
            /// interfaces, one instance can be passed as the camera or as the microphone.
            /// </summary>
            private readonly bool dv;

            public Device(bool dv)
            {
                this.dv = dv;
            }

            public bool IsOutputDeviceDV() { return dv; }
            public bool HasPropertiesDialog() { return false; }
            public string GetName() { return dv ? "DV camera" : "webcam"; }
            public object GetIdentifier() { return GetName(); }
            public object GetDevice() { return null; }
            public void SetDevice(object o) { }
            public void ShowPropertiesDialog(IntPtr parent) { }
            public ISource[] GetVideoSources() { return new ISource[0]; }
            public void SetInputFrameRate(double rate) { }
            public double GetInputFrameRate() { return 25; }
            public void SetInputFrameSize(Size size) { }
            public Size GetInputFrameSize() { return new Size(640, 480); }
            public Size GetMaxFrameSize() { return new Size(640, 480); }
            public Size GetInputFrameSizeFor(Size outputFrameSize) { return outputFrameSize; }
            public object Clone() { return new Device(dv); }
            public void Dispose() { }
        }

        /// <summary>
        /// The capture page's device dialog takes DV only from a camera that gives it, and opens
        /// with a microphone and no camera.
        /// </summary>
        [Fact]
        public void DevicesDialogTakesDVOnlyFromACameraThatGivesIt()
        {
            // The camera gives no DV, so IsDVCapture stays false even though the last argument is
            // true. The second dialog gets only a microphone and keeps a null camera.
            using (DevicesSettingsDialog dialog = new DevicesSettingsDialog(new Device(false), null, 50, true))
                Assert.False(dialog.IsDVCapture);
            using (DevicesSettingsDialog dialog = new DevicesSettingsDialog(null, new Device(false), 50, false))
                Assert.Null(dialog.VideoDevice);
        }

        [Fact]
        public void RecordEventsPageNoticeFollowsTheInstalledProgram()
        {
            // The loop ends with the flag forced to false. The call after it runs the add-in's own
            // search again before other tests use the fixture.
            foreach (bool installed in new[] { true, false })
            {
                powerPoint.AddIn.IsFenletorMakerInstalled = installed;
                using (SettingsForm form = new SettingsForm(powerPoint.AddIn, 2))
                {
                    form.Show();
                    Assert.Equal(!installed, Find<Panel>(form, "plFenletorMakerNotInstalled").Visible);
                    Assert.Equal(installed, Find<RadioButton>(form, "rbFenletorMaker").Enabled);
                }
            }
            powerPoint.AddIn.SearchForStudios();
        }

        [Fact]
        public void PrompterPageWritesTheTranscriptSettings()
        {
            // The settings object is the live one, so Save changes it in place, which the assert
            // made after the form is disposed relies on. The colour is read first to show that
            // untouched fields go through the save unchanged.
            var settings = powerPoint.AddIn.settings.transcriptSettings;
            string colour = settings.highlightColor;
            using (SettingsForm form = new SettingsForm(powerPoint.AddIn, 4))
            {
                Find<CheckBox>(form, "chkMirror").Checked = !settings.TranscriptMirror;
                CheckedListBox spliters = Find<CheckedListBox>(form, "clbSpliters");
                // There is one checklist row per spliter in the same order; index 1 needs at least
                // two spliters.
                Assert.Equal(settings.TranscriptSpliters.Count, spliters.Items.Count);
                spliters.SetItemChecked(1, false);
                // Save is called directly, without OK, to write the pages.
                form.Save();
            }
            Assert.False(settings.TranscriptSpliters[1].isChecked);
            XmlDocument saved = SavedSettings();
            Assert.Equal(settings.TranscriptMirror.ToString().ToLower(), saved.SelectSingleNode("//transcriptSettings/TranscriptMirror").InnerText);
            Assert.Equal(colour, saved.SelectSingleNode("//transcriptSettings/highlightColor").InnerText);
            // The screen number is expected to be saved as "1".
            Assert.Equal("1", saved.SelectSingleNode("//transcriptSettings/TranscriptScreenNumber").InnerText);

            // The shared settings are reset and written back, since both the fixture and the file
            // outlive this test.
            settings.configDefaultValues();
            settings.TranscriptMirror = !settings.TranscriptMirror;
            powerPoint.AddIn.settings.write();
        }
    }
}
