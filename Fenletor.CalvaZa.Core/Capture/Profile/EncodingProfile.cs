using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Microsoft.WindowsAPICodePack.Dialogs;

using Fenletor.CalvaZa.Capture.DirectShow;
using Fenletor.CalvaZa.Capture.Format;
using Fenletor.CalvaZa.Core.Capture.Profile;
using Fenletor.CalvaZa.Core.Properties;


namespace Fenletor.CalvaZa.Core.Capture.Profile
{
    /// <summary>
    /// Serialized as a &lt;profile&gt; root with a version attribute and name and format elements.
    /// isEditable is not written, so a loaded profile is editable.
    /// </summary>
    [Serializable]
    [XmlRoot("profile")]
    public class EncodingProfile
    {
        [XmlAttribute("version")]
        public string timecoderVersion;
        [XmlElement("name")]
        public string name;
        [XmlElement("format")]
        public OutputFormat format;

        // Can this profile be modified by the user (true) or is it considered native by the application (false) ?
        [XmlIgnore]
        public bool isEditable = true;

        public EncodingProfile()
        { }

        public override string ToString()
        {
            return name;
        }
    }
}
