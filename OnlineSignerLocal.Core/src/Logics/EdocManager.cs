/*
 * Builds, signs, verifies and unpacks containers through one IEdocLibrary held for the manager's
 * lifetime. Sign either opens a single container file or adds each file to the library's
 * container. It then signs with a level chosen by whether a timestamp URL is given, and returns
 * the container bytes under a random name. VerifyAll and GetFiles first open the given bytes and
 * then read from that same container, so each step relies on the state the previous call left in
 * the shared library.
 */
using Newtonsoft.Json;
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Common.Helpers;
using OnlineSignerLocal.Common.Resources;
using OnlineSignerLocal.Core.Interfaces;
using OnlineSignerLocal.Model.DTOs;
using DorreTor.eDocLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace OnlineSignerLocal.Core.Logics
{
    public class EdocManager : IEdocManager
    {
        private const string EDOC_VERIFICATION_ELEMENT = "eDocVerification";
        private const string EDOC_EXTENSION = ".edoc";
        /// <summary>
        /// Holds container state between calls; EdocSigner creates a new manager per request by
        /// default, so each such request starts from a fresh library.
        /// </summary>
        private readonly IEdocLibrary _edoc;

        public EdocManager(IEdocLibrary edoc = null)
        {
            // Null falls back to the real library, so callers can inject another implementation.
            _edoc = edoc ?? new EdocLibrary();
        }

        public SignFilesDto Sign(List<FileDetailDto> files, X509Certificate2 signCertificate, X509Certificate2 authCertificate, string timeStampUrl = null)
        {
            // First() throws on an empty list, so at least one file is required.
            var firstFile = files.First();
            var numberOfFiles = files.Count();

            // Example: ["a.edoc"] is opened and signed as an existing container; ["a.edoc",
            // "b.pdf"] or ["a.EDOC"] are added as plain files, because the suffix check needs
            // exactly one file and is case-sensitive.
            if (numberOfFiles == 1 && firstFile.Name.EndsWith(EDOC_EXTENSION))
            {
                _edoc.Open(firstFile.RawData);
            }
            else
            {
                for (var i = 0; i < numberOfFiles; i++)
                {
                    // A false return stops signing with an EDocException; files added earlier in
                    // the loop stay in the container.
                    if (_edoc.AddFile(files[i].RawData, files[i].Name) == false)
                    {
                        throw new EDocException(EDocMessages.CouldntAddFile);
                    }
                }
            }

            // A null URL gives Basic and any other URL gives Timestamped; the authentication
            // certificate is passed as the TSA certificate.
            var sigOptions = new SignatureOptions
            {
                SigningCertificate = signCertificate,
                TsaCertificate = authCertificate,
                Level = timeStampUrl == null ? SignatureLevel.Basic : SignatureLevel.Timestamped
            };

            var sigProps = new SignatureProperties(new SignatureType());

            ActionResult result = _edoc.Sign(sigOptions, sigProps, timeStampUrl);

            // Warning counts as success, so a signature with warnings still returns the container;
            // any other status throws with the result's text.
            if (result.Status == ActionStatus.Success || result.Status == ActionStatus.Warning)
            {
                return new SignFilesDto()
                {
                    Name = Guid.NewGuid() + EDOC_EXTENSION,
                    RawData = _edoc.GetEdocBytes()
                };
            }

            throw new Exception(result.ToString());
        }

        public EdocVerificationMappedDto VerifyAll(byte[] bytes)
        {
            _edoc.Open(bytes);

            // The verification result is turned into XML, then its eDocVerification element goes
            // to JSON and is deserialized into the root DTO, whose EdocVerification part is
            // returned.
            String xml = _edoc.VerifyAll().ToXml().InnerXml;

            return JsonConvert.DeserializeObject<EdocVerificationRootDto>(JsonConvert.SerializeXNode(XDocument.Parse(xml).Element(EDOC_VERIFICATION_ELEMENT))).EdocVerification;
        }

        public List<FileDetailDto> GetFiles(byte[] bytes)
        {
            _edoc.Open(bytes);

            // Copies each contained file's name and bytes into a DTO, in the order the library
            // returns them.
            return _edoc.GetFiles().Select(item => new FileDetailDto() { Name = item.Name, RawData = item.Bytes }).ToList();
        }

        /// <summary>
        /// True only if the issuer contains a listed name and an extension whose OID equals the
        /// configured ExtensionOid lists the client authentication OID among its enhanced key
        /// usages; the cast assumes that configured OID names an enhanced key usage extension.
        /// </summary>
        private bool IsAuthenticationCertificate(X509Certificate2 x509Certificate2, string clientAuthenticationPolicyOid, params string[] issuers)
        {
            bool isValid = false;

            if (issuers.Any(item => x509Certificate2.Issuer.Contains(item)))
            {
                x509Certificate2.Extensions.ForEach<X509Extension>(extension =>
                {
                    if (extension.Oid.Value == (ConfigHelper.Instance.GetAppSetting(Configurations.HostConfiguration.ToString(), "ExtensionOid")))
                    {
                        ((X509EnhancedKeyUsageExtension)extension).EnhancedKeyUsages.ForEach<Oid>(usages =>
                        {
                            if (usages.Value == clientAuthenticationPolicyOid)
                            {
                                isValid = true;
                            }
                        });
                    }
                });
            }

            return isValid;
        }

        /// <summary>
        /// Keeps the first 16 hex characters, parses the 11 at index 17 (index 16 is skipped), then
        /// left-pads plus one and minus one to 12 digits. Example: prefix P with "0000000000A" (10)
        /// gives after P+"00000000000B" and before P+"000000000009". SerialNumber needs at least 28
        /// characters or Substring throws.
        /// </summary>
        private void GetSignCertificateSerialNumberByAuthCert(X509Certificate2 authCertificate, out string serialNumberBefore, out string serialNumberAfter)
        {
            var serialMasterComponent = authCertificate.SerialNumber.Substring(0, 16);

            long serialNumberComponent = Convert.ToInt64(authCertificate.SerialNumber.Substring(17, 11), 16);

            var serialNumberComponentLeft = (serialNumberComponent + 1).ToString("X");

            var serialNumberComponentRight = (serialNumberComponent - 1).ToString("X");

            // Both parts get the same number of zeros, counted from the minus-one part.
            while (12 - serialNumberComponentRight.Length > 0)
            {
                serialNumberComponentRight = "0" + serialNumberComponentRight;
                serialNumberComponentLeft = "0" + serialNumberComponentLeft;
            }

            serialNumberAfter = serialMasterComponent + serialNumberComponentLeft;

            serialNumberBefore = serialMasterComponent + serialNumberComponentRight;
        }
    }
}
