/*
 * Holds transcript display options as plain public fields. The parameterless constructor sets
 * defaults, and the second constructor takes every value in field order. The parameterless
 * constructor leaves the splitter list empty. configDefaultValues replaces that list with six
 * punctuation and line-break entries, so a caller that wants the default splitters must call it
 * after constructing the object.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Fenletor.CalvaZa.Core.Transcripts;

namespace Fenletor.CalvaZa.Core.SettingsAddon
{
    public class TranscriptSettings
    {
        public bool TranscriptFullscreen;
        public bool TranscriptMirror;
        public bool TranscriptShowButtons;
        public bool InsertLineBreaks;
        public bool InsertBold;
        public bool InsertHighline;
        /// <summary>
        /// The colour as #AARRGGBB, the text form of a WPF colour, so that the settings load where
        /// WPF does not.
        /// </summary>
        public string highlightColor;
        public int TranscriptFontSize;
        public int TranscriptScreenNumber;
        /// <summary>
        /// This can be null when the second constructor is given null, because that constructor
        /// stores whatever list it receives.
        /// </summary>
        public List<TranscriptChar> TranscriptSpliters;
        public double PrompterWindowHeight;
        public double PrompterWindowWidth;
        public double PrompterWindowLeft;
        public double PrompterWindowTop;

        public TranscriptSettings()
        {
            TranscriptFullscreen = false;
            TranscriptMirror = false;
            TranscriptShowButtons = false;
            InsertLineBreaks = false;
            InsertBold = true;
            InsertHighline = true;
            // The alpha byte is FF, so the default highlight is fully opaque.
            highlightColor = "#FFFFFF7D";
            TranscriptFontSize = 16;
            TranscriptScreenNumber = 1;
            TranscriptSpliters = new List<TranscriptChar>();
            PrompterWindowHeight = 200;
            PrompterWindowWidth = 500;
            // Left and top start at -1, while width and height start at real sizes of 500 by 200.
            PrompterWindowLeft = -1;
            PrompterWindowTop = -1;
        }

        /// <summary>
        /// Each argument is assigned as is. The splitter list is stored by reference, so later
        /// changes the caller makes to that list show up here.
        /// </summary>
        public TranscriptSettings(bool fullScreenMode,bool tramscriptMirror ,bool transcriptShowButtons,bool InsertLineBreaks, bool InsertBold,bool InsertHighline, string highlightColor ,int transcriptFontSize,int transcriptScreenNumber,List<TranscriptChar> TranscriptSpliters,double PrompterWindowHeight,double PrompterWindowWidth,double PrompterWindowLeft,double PrompterWindowTop)
        {
            TranscriptFullscreen = fullScreenMode;
            TranscriptMirror = tramscriptMirror;
            TranscriptShowButtons = transcriptShowButtons;
            this.InsertLineBreaks = InsertLineBreaks;
            this.InsertBold = InsertBold;
            this.InsertHighline = InsertHighline;
            this.highlightColor = highlightColor;
            TranscriptFontSize = transcriptFontSize;
            TranscriptScreenNumber = transcriptScreenNumber;
            this.TranscriptSpliters = TranscriptSpliters;
            this.PrompterWindowHeight = PrompterWindowHeight;
            this.PrompterWindowWidth = PrompterWindowWidth;
            this.PrompterWindowLeft = PrompterWindowLeft;
            this.PrompterWindowTop = PrompterWindowTop;
        }

        /// <summary>
        /// This replaces the current splitter list rather than adding to it. The new list has six
        /// entries: carriage return, full stop, semicolon, colon, exclamation mark and question
        /// mark. Each entry has a localised label and the same third argument, true.
        /// </summary>
        public void configDefaultValues()
        {
            List<TranscriptChar> defaulSpliters = new List<TranscriptChar>();
            defaulSpliters.Add(new TranscriptChar('\r', Properties.Messages.TranscriptItemLineBreak, true));
            defaulSpliters.Add(new TranscriptChar('.', Properties.Messages.TranscriptItemDot, true));
            defaulSpliters.Add(new TranscriptChar(';', Properties.Messages.TranscriptItemSemiColon, true));
            defaulSpliters.Add(new TranscriptChar(':', Properties.Messages.TranscriptItemColons, true));
            defaulSpliters.Add(new TranscriptChar('!', Properties.Messages.TranscriptItemExclamationMark, true));
            defaulSpliters.Add(new TranscriptChar('?', Properties.Messages.TranscriptItemQuestionMark, true));
            TranscriptSpliters = defaulSpliters;
        }
    }
}
