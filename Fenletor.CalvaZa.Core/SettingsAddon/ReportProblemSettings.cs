/*
 * Holds the contact details attached to a problem report as public string fields.
 */
namespace Fenletor.CalvaZa.Core.SettingsAddon
{
    public class ReportProblemSettings
    {
        public string ReportCompany;
        public string ReportEmail;
        public string ReportFirstname;
        public string ReportLastname;
        public string ReportPhone;
        /// <summary>
        /// Starts every field as an empty string, not null.
        /// </summary>
        public ReportProblemSettings()
        {
            ReportCompany = string.Empty;
            ReportEmail = string.Empty;
            ReportFirstname = string.Empty;
            ReportLastname = string.Empty;
            ReportPhone = string.Empty;
        }

        /// <summary>
        /// The parameters share the field names, so this. is needed to assign the fields; the
        /// values, nulls included, are stored unchecked.
        /// </summary>
        public ReportProblemSettings(string ReportCompany, string ReportEmail, string ReportFirstname, string ReportLastname, string ReportPhone)
        {
            this.ReportCompany = ReportCompany;
            this.ReportEmail = ReportEmail;
            this.ReportFirstname = ReportFirstname;
            this.ReportLastname = ReportLastname;
            this.ReportPhone = ReportPhone;
        }
    }
}
