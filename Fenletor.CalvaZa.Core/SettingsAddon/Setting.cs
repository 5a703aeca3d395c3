/*
 * Loads and saves the add-on's settings as one XML file per product under the user's application
 * data folder. The constructor builds the file path from the product name and sets default
 * sub-settings; read then replaces each sub-settings object with the one from the file, and write
 * serializes the whole object back over it. Both catch any exception and only trace it, so a
 * missing or broken file leaves the defaults in place and a failed save goes unnoticed by callers.
 * The path sits in a private field, which the XML serializer does not write.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Text;
using Fenletor.CalvaZa.Core.Enum;

namespace Fenletor.CalvaZa.Core.SettingsAddon
{
    public class Setting
    {
        // Do not serialize this member variable
        [XmlIgnore()]
        private FileInfo settingsFilename;

        /// <summary>
        /// Reading Configurer.currentProduct here lets XmlSerializer, which needs a parameterless
        /// constructor, still build an instance with a product path.
        /// </summary>
        public Setting()
            : this(Configurer.currentProduct)
        {

        }

        /// <summary>
        /// Field initializers run before the constructor body, so each sub-settings object already
        /// exists with its own defaults when the path is built.
        /// </summary>
        public MediaSettings mediaSettings = new MediaSettings();
        public RecordSettings recordSettings = new RecordSettings();
        public ReportProblemSettings reportProblemSettings = new ReportProblemSettings();
        public SlidesSettings slideSettings = new SlidesSettings();
        public TranscriptSettings transcriptSettings = new TranscriptSettings();
        public RibbonSettings ribbonSettings = new RibbonSettings();
        public AddonWindowsSettings windowsSettings = new AddonWindowsSettings();
        public InternalSettings internalSettings = new InternalSettings();

        /// <summary>
        /// For example, product CalvaZa gives "&lt;AppData&gt;\Fenletor
        /// CalvaZa\SettingsFenletorCalvaZaAddon.xml". Any product not listed uses
        /// "SettingsFenletorUnknownProductAddon" in the same folder.
        /// </summary>
        public Setting(Enums.AddonProductName productName)
        {
            StringBuilder filename = new StringBuilder();
            filename.Append(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            switch (productName)
            {
                case Enums.AddonProductName.FenletorMaker:
                    filename.Append(@"\Fenletor Maker Addon")
                                .Append(@"\SettingsFenletorMakerAddon");
                    break;
                case Enums.AddonProductName.AlvoLixMaker:
                    filename.Append(@"\AlvoLix Maker Addon")
                                .Append(@"\SettingsFenletorAlvoLixMakerAddon");
                    break;
                case Enums.AddonProductName.CalvaZa:
                    filename.Append(@"\Fenletor CalvaZa")
                                .Append(@"\SettingsFenletorCalvaZaAddon");
                    break;
                default:
                    filename.Append(@"\Fenletor CalvaZa")
                                .Append(@"\SettingsFenletorUnknownProductAddon");
                    break;
            }

            // Runs on the object the field initializer created; read may later replace it with the
            // one from the file.
            transcriptSettings.configDefaultValues();

            filename.Append(@".xml");
            settingsFilename = new FileInfo(filename.ToString());
        }

        public void read()
        {
            try
            {
                // A new serializer is built per call; read and write use the same type, so the
                // file layout matches both ways.
                XmlSerializer serializer = new XmlSerializer(typeof(Setting));

                Setting settings;
                // The true argument lets a byte order mark in the file override UTF-8 when the
                // encoding is detected.
                using (StreamReader srFile = new StreamReader(settingsFilename.FullName, Encoding.UTF8, true))
                {
                    settings = serializer.Deserialize(srFile) as Setting;
                }
                // Copies field by field, because the deserializer creates a new Setting and cannot
                // fill this existing instance.
                this.slideSettings = settings.slideSettings;
                this.transcriptSettings = settings.transcriptSettings;
                this.recordSettings = settings.recordSettings;
                this.ribbonSettings = settings.ribbonSettings;
                this.internalSettings = settings.internalSettings;
                settings.mediaSettings.useFFmpeg = true; //force to true even if in the config file it is not the case
                this.mediaSettings = settings.mediaSettings;
                this.reportProblemSettings = settings.reportProblemSettings;
                this.windowsSettings = settings.windowsSettings;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Setting read failed : " + ex.Message, "[ERROR]");
            }
        }

        public void write()
        {
            try
            {
                // Serializes to a string first, so nothing is written to disk if serialization
                // throws.
                XmlSerializer serializer = new XmlSerializer(typeof(Setting));

                using (System.IO.StringWriter writer = new System.IO.StringWriter())
                {
                    serializer.Serialize(writer, this);

                    // FileMode.Create truncates an existing file or makes a new one; the folder
                    // itself must already exist, or this throws and is caught below.
                    FileStream fswriter = new FileStream(settingsFilename.FullName, FileMode.Create);
                    using (var srwriter = new StreamWriter(fswriter, Encoding.UTF8))
                    {
                        srwriter.Write(writer.ToString());
                        srwriter.Close();
                    }
                    fswriter.Dispose();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Setting write failed : " + ex.Message, "[ERROR]");
            }
        }
    }

    /// <summary>
    /// Stores positions and sizes of the feedback and prompter windows, plus prompter width and
    /// height percentages and maximum sizes.
    /// </summary>
    public class AddonWindowsSettings
    {
        public double FeedbackWindowTop;
        public double FeedbackWindowLeft;
        public double FeedbackWindowHeight;
        public double FeedbackWindowWidth;
        public double PrompterWindowTop;
        public double PrompterWindowLeft;
        public double PrompterWindowHeight;
        public double PrompterWindowWidth;
        public int PrompterWindowWidthPercentage;
        public int PrompterWindowHeightPercentage;
        public int PrompterWindowMaxWidth;
        public int PrompterWindowMaxHeight;

        /// <summary>
        /// Positions start at -1 while sizes get fixed values, for example a 500 by 215 prompter
        /// and a 320 by 240 feedback window.
        /// </summary>
        public AddonWindowsSettings()
        {
            //Prompter Window Initial Settings
            this.PrompterWindowTop = -1;
            this.PrompterWindowLeft = -1;
            this.PrompterWindowHeight = 215;
            this.PrompterWindowWidth = 500;

            //Feedback Window Initial Settings
            this.FeedbackWindowTop = -1;
            this.FeedbackWindowLeft = -1;
            this.FeedbackWindowHeight = 240;
            this.FeedbackWindowWidth = 320;

            //Prompter Window Size
            this.PrompterWindowWidthPercentage = 65;
            this.PrompterWindowHeightPercentage = 30;
            this.PrompterWindowMaxWidth = 1316;
            this.PrompterWindowMaxHeight = 516;
        }

        /// <summary>
        /// The argument order differs from the field order above: prompter position and size come
        /// first, then feedback, then the four prompter size limits.
        /// </summary>
        public AddonWindowsSettings(double PrompterWindowTop, double PrompterWindowLeft, double PrompterWindowHeight, double PrompterWindowWidth,
            double FeedbackWindowTop, double FeedbackWindowLeft, double FeedbackWindowHeight, double FeedbackWindowWidth,
            int PrompterWindowWidthPercentage, int PrompterWindowHeightPercentage, int PrompterWindowMaxWidth, int PrompterWindowMaxHeight)
        {
            this.PrompterWindowTop = PrompterWindowTop;
            this.PrompterWindowLeft = PrompterWindowLeft;
            this.PrompterWindowHeight = PrompterWindowHeight;
            this.PrompterWindowWidth = PrompterWindowWidth;
            this.FeedbackWindowTop = FeedbackWindowTop;
            this.FeedbackWindowLeft = FeedbackWindowLeft;
            this.FeedbackWindowHeight = FeedbackWindowHeight;
            this.FeedbackWindowWidth = FeedbackWindowWidth;
            //Prompter Window Size
            this.PrompterWindowWidthPercentage = PrompterWindowWidthPercentage;
            this.PrompterWindowHeightPercentage = PrompterWindowHeightPercentage;
            this.PrompterWindowMaxWidth = PrompterWindowMaxWidth;
            this.PrompterWindowMaxHeight = PrompterWindowMaxHeight;
        }
    }
}
