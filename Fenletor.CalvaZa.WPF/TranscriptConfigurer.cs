/*
 * Holds the settings for one transcript display: a PowerPoint Application reference, an untyped
 * product object, display options such as mirroring, bold text, highlighting, full screen, screen
 * number and font size, and an optional TCP hook with its server path; the constructor copies each
 * argument into its property, and every property stays publicly settable afterwards.
 */
using Microsoft.Office.Interop.PowerPoint;
using System.Windows.Media;

namespace Fenletor.CalvaZa.WPF
{
    public class TranscriptConfigurer
    {
       
        public Application PowerpointApp { get; set; }
        /// <summary>
        /// Typed as object, so any value or null is accepted.
        /// </summary>
        public object Product { get; set; }
        public bool Synchronized { get; set; }
        public bool Mirror { get; set; }
        public bool Linebreak { get; set; }
        public bool Bold { get; set; }
        public bool Highlight { get; set; }

        public bool FullScreen { get; set; }
        public int ScreenNumber { get; set; }
        public int Fontsize { get; set; }
        public Color HighlightColor { get; set; }
        public bool ShowButtons { get; set; }

        /// <summary>
        /// The only constructor always assigns both TCP properties, so these initial values are
        /// overwritten on construction, with null included if it is passed.
        /// </summary>
        public bool TCPHook { get; set; } = false;
        public string TCPhookServerPath { get; set; } = "";

        /// <summary>
        /// No argument is checked, so out-of-range screen numbers, zero font sizes or a null
        /// application are stored as given.
        /// </summary>
        public TranscriptConfigurer(Application powerpointApp, object product, bool synchronized, bool mirror, bool linebreak, bool bold, bool highlight, bool fullscreen, int screenNumber, int fontsize, Color highlightColor, bool showButtons, bool tcpHook , string tcpHookpath)
        {
            PowerpointApp = powerpointApp;
            Product = product;
            Synchronized = synchronized;
            Mirror = mirror;
            Linebreak = linebreak;
            Bold = bold;
            Highlight = highlight;
            FullScreen = fullscreen;
            ScreenNumber = screenNumber;
            Fontsize = fontsize;
            HighlightColor = highlightColor;
            ShowButtons = showButtons;
            TCPHook = tcpHook;
            TCPhookServerPath = tcpHookpath;
        }
    }
}
