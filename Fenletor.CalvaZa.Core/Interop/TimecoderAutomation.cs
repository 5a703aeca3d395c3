/*
 * Exposes recording control and the add-in's assembly version to COM clients through
 * ITimecoderAutomation, and forwards the calls to the add-in passed to the constructor.
 */
using System;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Fenletor.CalvaZa.Core.Interop
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM callers reach these
    /// members only through the implemented interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class TimecoderAutomation : ITimecoderAutomation
    {
        private ITimecoderOfficeAddIn addin;

        public TimecoderAutomation(ITimecoderOfficeAddIn addIn)
        {
            this.addin = addIn;
        }

        public void StartRecording()
        {
            // Starts a session that imports all slide text and formatting but captures no media:
            // the interval is 0 and audio and video recording are off.
            addin.CalvaZa.StartRecording(new SynchronizationSettings(){
                CaptureInterval = 0,
                CaptureMedia = false,
                RecordAudio = false,
                RecordVideo = false,
                ImportTranscripts = true,
                ImportKeywords = true,
                ImportTextBold = true,
                ImportComment = true,
                ImportTextItalic = true,
                ImportTextUnderline = true,
                ImportTitle = true,
                ImportQuotationMarks = true,
                ImportUrls = true
            });
        }

        public Version Version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }
    }
}
