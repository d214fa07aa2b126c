using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace OnlineSignerLocal.Common.Helpers
{
    /// <summary>
    /// Looks certificates up by serial number in the current user's personal store.
    /// </summary>
    public class CertificateHelper : ICertificateHelper
    {
        private const string CLIENT_AUTHENTICATION_OID = "1.3.6.1.5.5.7.3.2";

        private static CertificateHelper _instance;

        private static readonly object _lockObject = new object();

        private CertificateHelper()
        {
        }

        public static CertificateHelper Instance
        {
            get
            {
                if (_instance == null)
                    lock (_lockObject)
                    {
                        return _instance ?? (_instance = new CertificateHelper());
                    }

                return _instance;
            }
        }

        /// <summary>
        /// The signing certificate with the serial and its authentication certificate: same
        /// issuer, client-authentication usage and a neighbouring serial. Null when either is missing.
        /// </summary>
        public CertificatesDto ReadCertificatesBySignCertificate(string signSerial)
        {
            var certificates = ReadStoreCertificates();

            var signCertificate = certificates.FirstOrDefault(item => string.Equals(item.SerialNumber, signSerial, StringComparison.OrdinalIgnoreCase));

            if (signCertificate == null)
            {
                return null;
            }

            GetNeighbourSerialNumbers(signCertificate.SerialNumber, out var serialNumberBefore, out var serialNumberAfter);

            var authCertificate = certificates.FirstOrDefault(item =>
                (item.SerialNumber == serialNumberBefore || item.SerialNumber == serialNumberAfter)
                && item.Issuer == signCertificate.Issuer
                && item.Extensions.OfType<X509EnhancedKeyUsageExtension>().Any(extension => extension.EnhancedKeyUsages.OfType<System.Security.Cryptography.Oid>().Any(usage => usage.Value == CLIENT_AUTHENTICATION_OID)));

            if (authCertificate == null)
            {
                return null;
            }

            return new CertificatesDto
            {
                SignCertificateFromStore = signCertificate,
                AuthCertificateFromStore = authCertificate
            };
        }

        /// <summary>
        /// Hex Subject Key Identifier of the root of the certificate's chain; null when the
        /// certificate or the identifier is missing.
        /// </summary>
        public string GetRootSKI(string certSerial)
        {
            var certificate = ReadStoreCertificates().FirstOrDefault(item => string.Equals(item.SerialNumber, certSerial, StringComparison.OrdinalIgnoreCase));

            if (certificate == null)
            {
                return null;
            }

            var chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.Build(certificate);

            if (chain.ChainElements.Count == 0)
            {
                return null;
            }

            var root = chain.ChainElements[chain.ChainElements.Count - 1].Certificate;

            return root.Extensions.OfType<X509SubjectKeyIdentifierExtension>().FirstOrDefault()?.SubjectKeyIdentifier;
        }

        private static X509Certificate2[] ReadStoreCertificates()
        {
            var store = new X509Store();

            store.Open(OpenFlags.ReadOnly);

            try
            {
                return store.Certificates.OfType<X509Certificate2>().ToArray();
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// As the paired card certificates are numbered: characters 0 to 15 are kept and the
        /// 11 hex digits from index 17 are a counter, plus and minus one, padded to 12 digits.
        /// </summary>
        private static void GetNeighbourSerialNumbers(string serialNumber, out string serialNumberBefore, out string serialNumberAfter)
        {
            serialNumberBefore = serialNumberAfter = null;

            if (serialNumber.Length < 28)
            {
                return;
            }

            var serialMasterComponent = serialNumber.Substring(0, 16);

            long serialNumberComponent = Convert.ToInt64(serialNumber.Substring(17, 11), 16);

            serialNumberAfter = serialMasterComponent + (serialNumberComponent + 1).ToString("X").PadLeft(12, '0');

            serialNumberBefore = serialMasterComponent + (serialNumberComponent - 1).ToString("X").PadLeft(12, '0');
        }
    }
}
