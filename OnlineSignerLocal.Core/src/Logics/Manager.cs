/*
 * Answers certificate and format queries from the local certificate store and configuration.
 * ReadCertificatesFromStore gathers store certificates from the configured issuers and keeps those
 * whose enhanced key usage lists the configured sign policy and which pass the private-key check.
 * It returns their serial numbers and subjects. GetSupportedFormats maps a certificate's root key
 * identifier to a configured format list, while the other two queries list enum names.
 */
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Common.Helpers;
using OnlineSignerLocal.Core.Interfaces;
using OnlineSignerLocal.Model.DTOs;
using DorreTor.eDocLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace OnlineSignerLocal.Core.Logics
{
    public class Manager : IManager
    {
        public List<string> GetSupportedFormats(string certSerial)
        {
            // The root SKI is lowercased, so configuration keys must be lowercase; an unknown
            // certificate gives null and an empty list.
            var rootSki = CertificateHelper.Instance.GetRootSKI(certSerial)?.ToLower();

            if (rootSki == null)
            {
                return new List<string>();
            }

            var supportedFormats = ConfigHelper.Instance.GetSplitedAppSetting(Configurations.SupportedSignFormatsConfiguration.ToString(), rootSki);

            foreach (var item in supportedFormats)
            {
                // Each configured name must parse as a SignFormats member (case-sensitive), so an
                // unknown name throws and fails the whole request rather than being dropped.
                _ = Enum.Parse(typeof(SignFormats), item);
            }

            return supportedFormats?.ToList() ?? new List<string>();
        }

        public List<CertificateDto> ReadCertificatesFromStore()
        {
            // The parameterless store is the current user's personal store; OpenExistingOnly keeps
            // it from being created if absent.
            var store = new X509Store();

            store.Open(OpenFlags.OpenExistingOnly);

            var clientSignPolicyOid = (ConfigHelper.Instance.GetAppSetting(Configurations.HostConfiguration.ToString(), "SignPolicyOid"));

            // Issuers are a comma-separated list; a certificate matching several issuers is
            // added once.
            var issuers = (ConfigHelper.Instance.GetAppSetting(Configurations.HostConfiguration.ToString(), "Issuers").Split(','));

            // Issuer names are not trimmed, so a space after a comma becomes part of the next
            // name.
            var colSignCertificates = new X509Certificate2Collection();

            issuers.ForEach(item =>
            {
                // Certificates issued by a listed issuer are collected; IsSignCertificate below checks
                // the sign policy (Mono's FindByApplicationPolicy matches only certificates without extensions).
                foreach (var certificate in store.Certificates.Find(X509FindType.FindByIssuerName, item, false))
                    if (!colSignCertificates.Contains(certificate)) colSignCertificates.Add(certificate);
            });

            // The collection keeps the found certificates, so the store can close before they are
            // checked.
            store.Close();

            var certificatesDto = new List<CertificateDto>();

            if (colSignCertificates.Count > 0)
            {
                var colSignCertificatesEnumerator = colSignCertificates.GetEnumerator();

                while (colSignCertificatesEnumerator.MoveNext())
                {
                    var certificate = colSignCertificatesEnumerator.Current;

                    // An exception for one certificate, for example from the extension cast or the
                    // key check, skips only that certificate and the loop goes on.
                    try
                    {
                        // The && short-circuits, so the private-key check runs only for
                        // certificates that match the sign policy.
                        if (IsSignCertificate(certificate, clientSignPolicyOid, issuers) && SignatureHelper.GetCertificatePrivateKeyTwo(certificate))
                        {
                            certificatesDto.Add(new CertificateDto()
                            {
                                SerialNumber = certificate.SerialNumber,
                                Subject = certificate.Subject
                            });
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return certificatesDto;
        }

        public List<string> SignFormats()
        {
            return Enum.GetNames(typeof(SignFormats)).ToList();
        }

        public List<string> TsaClients()
        {
            return Enum.GetNames(typeof(TsaClients)).ToList();
        }

        /// <summary>
        /// The issuer test is a case-sensitive substring match: issuer "CN=Foo CA, O=Bar" matches
        /// the entry "Foo CA". Then any enhanced key usage, in the extension with the configured
        /// OID, equal to the sign policy OID makes the result true.
        /// </summary>
        private bool IsSignCertificate(X509Certificate2 x509Certificate2, string clientSignPolicyOid, params string[] issuers)
        {
            bool isValid = false;

            if (issuers.Any(item => x509Certificate2.Issuer.Contains(item)))
            {
                x509Certificate2.Extensions.ForEach<X509Extension>(extension =>
                {
                    // The setting is read again for every extension of every certificate.
                    if (extension.Oid.Value == (ConfigHelper.Instance.GetAppSetting(Configurations.HostConfiguration.ToString(), "ExtensionOid")))
                    {
                        ((X509EnhancedKeyUsageExtension)extension).EnhancedKeyUsages.ForEach<Oid>(usages =>
                        {
                            if (usages.Value == clientSignPolicyOid)
                            {
                                isValid = true;
                            }
                        });
                    }
                });
            }

            return isValid;
        }
    }
}
