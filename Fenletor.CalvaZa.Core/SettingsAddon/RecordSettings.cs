/*
 * Holds what is used after a recording: the software, program and arguments, and the folder option
 * and path. Public fields keep the data plain for XML serialization; the parameterless constructor
 * fills defaults tied to the running product, while the other constructor copies every value as
 * given.
 */
using Fenletor.CalvaZa.Core.Enum;

namespace Fenletor.CalvaZa.Core.SettingsAddon
{
    public class RecordSettings
    {
        public FenletorSoftware PostRecordFenletorSoftware;
        public PostRecordAction PostRecordOption;
        public string PostRecordArguments;

        /// <summary>
        /// - 0 : Use the default configured in Preferences of CalvaZa => RecordFolderDefaultLocation
        /// - 1 : Specific folder
        /// </summary>
        public int RecordFolderOption;
        public string RecordFolderPath;

        public string PostRecordProgram;

        /// <summary>
        /// This parameterless constructor is used by XmlSerializer. The default software depends on
        /// Configurer.currentProduct at construction time, and any product not listed falls back to
        /// FenletorStudio.
        /// </summary>
        public RecordSettings()
        {
            switch (Configurer.currentProduct)
            {
                case (Enums.AddonProductName.FenletorMaker):
                    this.PostRecordFenletorSoftware = FenletorSoftware.FenletorMaker;
                    break;
                case (Enums.AddonProductName.CalvaZa):
                    this.PostRecordFenletorSoftware = FenletorSoftware.FenletorStudio;
                    break;
                // AlvoLixMaker maps to MyCorpTVMaker, a software value whose name differs from the
                // product name.
                case (Enums.AddonProductName.AlvoLixMaker):
                    this.PostRecordFenletorSoftware = FenletorSoftware.MyCorpTVMaker;
                    break;
                default: //Unknown product
                    this.PostRecordFenletorSoftware = FenletorSoftware.FenletorStudio;
                    break;
            }
            this.PostRecordOption = PostRecordAction.StartFenletorSoftware;
            // The enum value is cast and stored as an int, since RecordFolderOption is declared as
            // int.
            this.RecordFolderOption = (int)Enums.RecordFolderOptions.InPresentationFolder;
            // Empty strings rather than null, so these text fields hold a value even when nothing
            // is configured.
            this.RecordFolderPath = string.Empty;
            this.PostRecordArguments = string.Empty;
            this.PostRecordProgram = string.Empty;
        }

        /// <summary>
        /// Assigns each argument unchecked; the parameters share the field names, so this. is
        /// needed to reach the fields.
        /// </summary>
        public RecordSettings(FenletorSoftware PostRecordFenletorSoftware, PostRecordAction PostRecordOption, string PostRecordArguments, int RecordFolderOption, string RecordFolderPath, string PostRecordProgram)
        {
            this.PostRecordFenletorSoftware = PostRecordFenletorSoftware;
            this.PostRecordOption = PostRecordOption;
            this.PostRecordArguments = PostRecordArguments;
            this.RecordFolderOption = RecordFolderOption;
            this.RecordFolderPath = RecordFolderPath;
            this.PostRecordProgram = PostRecordProgram;
        }
    }
}
