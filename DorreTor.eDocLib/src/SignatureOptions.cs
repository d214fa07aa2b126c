using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace DorreTor.eDocLib
{
    public class SignatureOptions
    {
        public X509Certificate2 SigningCertificate { get; set; }

        /// <summary>
        /// The client certificate offered to the time-stamp authority; may be null.
        /// </summary>
        public X509Certificate2 TsaCertificate { get; set; }

        public SignatureLevel Level { get; set; }
    }

    /// <summary>
    /// The values of a signature type's properties, starting from their defaults.
    /// </summary>
    public class SignatureProperties
    {
        private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public SignatureProperties(SignatureType type)
        {
            Type = type;
            if (type != null && type.properties != null)
            {
                foreach (TemplateProperty prop in type.properties)
                    m_Values[prop.name] = prop.defaultValue;
            }
        }

        internal SignatureType Type { get; }

        internal IDictionary<string, string> Values => m_Values;

        public string this[string name]
        {
            get
            {
                string value;
                return m_Values.TryGetValue(name, out value) ? value : null;
            }
            set { m_Values[name] = value; }
        }
    }
}
