using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using DorreTor.eDocLib.Configuration;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// Library settings: the time-stamp authorities by issuer DN, from code and from the running
    /// program's config section "eDocLibAuthorities" (key = issuer DN, value = TSA URL).
    /// </summary>
    public class EdocLibConfig
    {
        private const string SectionName = "eDocLibAuthorities";
        private static volatile EdocLibConfig _instance;
        private static readonly object _lock = new object();

        private EdocLibConfig()
        {
            Authorities = new List<EDocLibAuthorityConfig>();
            NameValueCollection section = ConfigurationManager.GetSection(SectionName) as NameValueCollection;
            if (section != null)
            {
                foreach (string key in section.AllKeys)
                    Authorities.Add(new EDocLibAuthorityConfig(key, section[key]));
            }
        }

        public static EdocLibConfig Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                            _instance = new EdocLibConfig();
                    }
                }
                return _instance;
            }
        }

        public List<EDocLibAuthorityConfig> Authorities { get; }

        /// <summary>
        /// How long a time-stamp or OCSP request may take.
        /// </summary>
        internal TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// The TSA URL for an issuer DN, or null; the latest entry for the issuer wins.
        /// </summary>
        internal string GetTsaUrl(string issuerDn)
        {
            string dn = Normalize(issuerDn);
            EDocLibAuthorityConfig found = Authorities.LastOrDefault(a => Normalize(a.AuthoritySubjectDn) == dn);
            return found == null ? null : found.TsaUrl;
        }

        private static string Normalize(string dn)
        {
            return string.Join(",", (dn ?? "").Split(',').Select(p => p.Trim())).ToUpperInvariant();
        }
    }
}
