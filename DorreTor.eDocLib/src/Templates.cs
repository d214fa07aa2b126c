using System;
using System.Xml.Serialization;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// An .edot document template: its identity, one metadata section and the signature types it
    /// allows. Read by XmlSerializer (eDocUtil.LoadTemplate).
    /// </summary>
    [XmlRoot("template")]
    public class EdocTemplate
    {
        [XmlAttribute]
        public string id;

        [XmlAttribute]
        public string url;

        public TemplateInfo info;

        [XmlAttribute]
        public string sectionName;

        [XmlArray("properties")]
        [XmlArrayItem("property")]
        public TemplateProperty[] properties = new TemplateProperty[0];

        public SignatureTypes signatures;
    }

    public class TemplateInfo
    {
        public string description;
        public string organization;
        public string version;
    }

    public class TemplateProperty
    {
        [XmlAttribute]
        public string name;

        [XmlAttribute]
        public string description;

        [XmlAttribute]
        public bool required;

        [XmlAttribute("readonly")]
        public bool @readonly;

        [XmlAttribute]
        public string defaultValue;

        public TemplatePropertyChoice choice;

        /// <summary>
        /// A required property needs a value; a choice property takes only a listed value.
        /// </summary>
        public bool IsValid(string value)
        {
            if (string.IsNullOrEmpty(value))
                return !required;
            return choice == null || choice.value == null || Array.IndexOf(choice.value, value) >= 0;
        }
    }

    public class TemplatePropertyChoice
    {
        [XmlElement("value")]
        public string[] value;
    }

    public class SignatureTypes
    {
        [XmlAttribute]
        public bool simpleSignatureAllowed;

        [XmlArray("customTypes")]
        [XmlArrayItem("signatureType")]
        public SignatureType[] customTypes;
    }

    public class SignatureType
    {
        /// <summary>
        /// The plain signature type of this container format version.
        /// </summary>
        public static readonly SignatureType SpecificationVersion = new SignatureType { name = "eDoc " + EDocument.FormatVersion };

        [XmlAttribute]
        public string name;

        [XmlArray("properties")]
        [XmlArrayItem("property")]
        public TemplateProperty[] properties;

        [XmlAttribute]
        public bool basic_sig_allowed = true;

        [XmlAttribute]
        public bool timestamped_sig_allowed = true;

        [XmlAttribute]
        public bool verified_sig_allowed = true;
    }
}
