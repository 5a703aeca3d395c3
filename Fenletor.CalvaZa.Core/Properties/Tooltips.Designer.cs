namespace Fenletor.CalvaZa.Core.Properties {
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez de nouveau ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Tooltips {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Tooltips() {
        }
        
        /// <summary>
        ///   Retourne l'instance de System.Resources.ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenletor.CalvaZa.Core.Properties.Tooltips", typeof(Tooltips).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonKeywordsBold {
            get {
                return ResourceManager.GetString("ButtonKeywordsBold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonKeywordsComments {
            get {
                return ResourceManager.GetString("ButtonKeywordsComments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonKeywordsGeneral {
            get {
                return ResourceManager.GetString("ButtonKeywordsGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonKeywordsItalic {
            get {
                return ResourceManager.GetString("ButtonKeywordsItalic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonKeywordsQuotationMarks {
            get {
                return ResourceManager.GetString("ButtonKeywordsQuotationMarks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonKeywordsTitles {
            get {
                return ResourceManager.GetString("ButtonKeywordsTitles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonKeywordsUnderline {
            get {
                return ResourceManager.GetString("ButtonKeywordsUnderline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonPause {
            get {
                return ResourceManager.GetString("ButtonPause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonRecordAudio {
            get {
                return ResourceManager.GetString("ButtonRecordAudio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonRecordSlides {
            get {
                return ResourceManager.GetString("ButtonRecordSlides", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonRecordVideo {
            get {
                return ResourceManager.GetString("ButtonRecordVideo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonResume {
            get {
                return ResourceManager.GetString("ButtonResume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonStart {
            get {
                return ResourceManager.GetString("ButtonStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonStop {
            get {
                return ResourceManager.GetString("ButtonStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonSynchronizeKeywords {
            get {
                return ResourceManager.GetString("ButtonSynchronizeKeywords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonSynchronizeWebLinks {
            get {
                return ResourceManager.GetString("ButtonSynchronizeWebLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string ButtonVideoPreview {
            get {
                return ResourceManager.GetString("ButtonVideoPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string SystrayDownloadCancelled {
            get {
                return ResourceManager.GetString("SystrayDownloadCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string SystrayDownloadError {
            get {
                return ResourceManager.GetString("SystrayDownloadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string SystrayDownloadFinished {
            get {
                return ResourceManager.GetString("SystrayDownloadFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string SystrayDownloadInProgress {
            get {
                return ResourceManager.GetString("SystrayDownloadInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string SystrayDownloadInstall {
            get {
                return ResourceManager.GetString("SystrayDownloadInstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string SystrayUpdateAvailable {
            get {
                return ResourceManager.GetString("SystrayUpdateAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 中.
        /// </summary>
        public static string SystrayUpdateAvailableTitle {
            get {
                return ResourceManager.GetString("SystrayUpdateAvailableTitle", resourceCulture);
            }
        }
    }
}
