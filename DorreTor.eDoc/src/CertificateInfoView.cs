/*
 * Turns an X509Certificate2 into labelled display fields. CertificateInfoView holds the
 * certificate, and ApplyLocalization builds a LocalizedCertificate with five headline fields plus
 * AllAttributes. AllAttributes is an ordered list: version, serial number, signature algorithm,
 * issuer, validity, subject, public key, then each extension in the certificate's own order, and
 * finally the thumbprint. Purpose and extension names come from the local OID table first, then
 * the platform's friendly name, then the dotted OID. Each LocalizedAttribute keeps every value
 * line and a comma-joined one-line Value.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DorreTor.Certificates.CertificateInfoView
{
    /// <summary>
    /// One displayed certificate field: its name, a one-line value, every value line and whether
    /// the extension it comes from is critical.
    /// </summary>
    public class LocalizedAttribute
    {
        /// <summary>
        /// The values are copied into a list once, so Value and AllValues agree. For example,
        /// ["CN=A", "O=B"] gives Value "CN=A, O=B", and an empty sequence gives "".
        /// </summary>
        public LocalizedAttribute(string name, IEnumerable<string> values, bool isCritical)
        {
            Name = name;
            AllValues = new List<string>(values);
            Value = string.Join(", ", AllValues);
            IsCritical = isCritical;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
        public IEnumerable<string> AllValues { get; private set; }
        public bool IsCritical { get; private set; }
    }

    /// <summary>
    /// The fields of a certificate as shown to the user.
    /// </summary>
    public class LocalizedCertificate
    {
        public LocalizedAttribute Purposes { get; internal set; }
        public LocalizedAttribute SubjectName { get; internal set; }
        public LocalizedAttribute IssuerName { get; internal set; }
        public LocalizedAttribute ValidFrom { get; internal set; }
        public LocalizedAttribute ValidTo { get; internal set; }
        public IEnumerable<LocalizedAttribute> AllAttributes { get; internal set; }
    }

    public class CertificateInfoView
    {
        // Names of the purposes and extensions Mono's OID table does not know.
        static readonly Dictionary<string, string> OidNames = new Dictionary<string, string>
        {
            { "2.5.29.35", "Authority Key Identifier" },
            { "2.5.29.31", "CRL Distribution Points" },
            { "2.5.29.32", "Certificate Policies" },
            { "1.3.6.1.5.5.7.1.1", "Authority Information Access" },
            { "1.3.6.1.5.5.7.3.1", "Server Authentication" },
            { "1.3.6.1.5.5.7.3.2", "Client Authentication" },
            { "1.3.6.1.5.5.7.3.3", "Code Signing" },
            { "1.3.6.1.5.5.7.3.4", "Secure Email" },
            { "1.3.6.1.5.5.7.3.8", "Time Stamping" },
            { "1.3.6.1.5.5.7.3.9", "OCSP Signing" },
            { "1.3.6.1.4.1.311.10.3.12", "Document Signing" },
            { "1.3.6.1.4.1.311.20.2.2", "Smart Card Logon" },
        };

        private readonly X509Certificate2 m_Certificate;

        public CertificateInfoView(X509Certificate2 certificate)
        {
            m_Certificate = certificate;
        }

        public LocalizedCertificate ApplyLocalization()
        {
            X509Certificate2 c = m_Certificate;
            LocalizedCertificate localized = new LocalizedCertificate();
            // Purposes is a headline field and is not added to AllAttributes. When the certificate
            // has an extended key usage extension, the same names appear in that extension's row.
            localized.Purposes = new LocalizedAttribute("This certificate is intended for the following purpose(s)", GetPurposes(), false);
            // The second argument picks the issuer's name (true) or the subject's name (false)
            // from the same certificate.
            localized.SubjectName = Attr("Issued to", c.GetNameInfo(X509NameType.SimpleName, false));
            localized.IssuerName = Attr("Issued by", c.GetNameInfo(X509NameType.SimpleName, true));
            // NotBefore and NotAfter are local times, formatted with the current culture.
            localized.ValidFrom = Attr("Valid from", c.NotBefore.ToString());
            localized.ValidTo = Attr("Valid to", c.NotAfter.ToString());

            List<LocalizedAttribute> all = new List<LocalizedAttribute>();
            all.Add(Attr("Version", "V" + c.Version));
            all.Add(Attr("Serial number", c.SerialNumber));
            all.Add(Attr("Signature algorithm", c.SignatureAlgorithm.FriendlyName ?? c.SignatureAlgorithm.Value));
            all.Add(new LocalizedAttribute("Issuer", SplitName(c.IssuerName), false));
            // The same ValidFrom and ValidTo objects are shared by the headline properties and the
            // full list.
            all.Add(localized.ValidFrom);
            all.Add(localized.ValidTo);
            all.Add(new LocalizedAttribute("Subject", SplitName(c.SubjectName), false));
            all.Add(Attr("Public key", c.PublicKey.Oid.FriendlyName + " (" + c.PublicKey.Key.KeySize + " Bits)"));
            foreach (X509Extension ext in c.Extensions)
            {
                string name = OidName(ext.Oid);
                // The extended key usage extension is listed by purpose names rather than by the
                // platform's formatted text, so it uses the same local names as Purposes.
                IEnumerable<string> values = ext is X509EnhancedKeyUsageExtension ? GetPurposes() : FormatExtension(ext);
                all.Add(new LocalizedAttribute(name, values, ext.Critical));
            }
            all.Add(Attr("Thumbprint", c.Thumbprint));
            localized.AllAttributes = all;
            return localized;
        }

        static LocalizedAttribute Attr(string name, string value)
        {
            return new LocalizedAttribute(name, new string[] { value }, false);
        }

        // The extended key usages by name; a certificate without that extension serves every purpose.
        private IEnumerable<string> GetPurposes()
        {
            List<string> result = new List<string>();
            X509EnhancedKeyUsageExtension eku = m_Certificate.Extensions["2.5.29.37"] as X509EnhancedKeyUsageExtension;
            if (eku == null)
            {
                result.Add("All application policies");
                return result;
            }
            foreach (Oid oid in eku.EnhancedKeyUsages)
                result.Add(OidName(oid));
            return result;
        }

        static string OidName(Oid oid)
        {
            string name;
            // The local table wins even when the platform knows a name. For example,
            // "1.3.6.1.5.5.7.3.1" always shows as "Server Authentication", while an unknown OID
            // with no friendly name shows as its dotted value.
            if (!OidNames.TryGetValue(oid.Value, out name))
                name = string.IsNullOrEmpty(oid.FriendlyName) ? oid.Value : oid.FriendlyName;
            return name;
        }

        static IEnumerable<string> SplitName(X500DistinguishedName name)
        {
            // UseNewLines puts each relative distinguished name on its own line. Splitting on both
            // CR and LF and dropping empty entries gives one entry per name part, whether lines
            // end in "\r\n" or "\n".
            return name.Decode(X500DistinguishedNameFlags.UseNewLines).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static IEnumerable<string> FormatExtension(X509Extension ext)
        {
            string text = null;
            try
            {
                // Any exception from Format is ignored, and an empty result falls through to the
                // hex form below.
                text = ext.Format(true);
            }
            catch (Exception)
            {
            }
            // Extensions the platform cannot format are shown as hex.
            if (string.IsNullOrEmpty(text))
                text = BitConverter.ToString(ext.RawData).Replace("-", " ");
            // For example, RawData {0x30, 0x03} becomes "30 03". Multiline formatted text gives
            // one value per line.
            return text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
