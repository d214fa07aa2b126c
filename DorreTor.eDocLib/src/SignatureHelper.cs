using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace DorreTor.eDocLib
{
    public static class SignatureHelper
    {
        private const string ClientAuthenticationOid = "1.3.6.1.5.5.7.3.2";

        /// <summary>
        /// A signing certificate carries the non-repudiation key usage.
        /// </summary>
        public static bool IsRightUsageSigning(X509Certificate2 cert)
        {
            foreach (X509Extension ext in cert.Extensions)
            {
                X509KeyUsageExtension usage = ext as X509KeyUsageExtension;
                if (usage != null)
                    return (usage.KeyUsages & X509KeyUsageFlags.NonRepudiation) != 0;
            }
            return false;
        }

        /// <summary>
        /// An authentication certificate carries the client-authentication extended key usage.
        /// </summary>
        public static bool IsRightUsageAuthentication(X509Certificate2 cert)
        {
            foreach (X509Extension ext in cert.Extensions)
            {
                X509EnhancedKeyUsageExtension usage = ext as X509EnhancedKeyUsageExtension;
                if (usage != null)
                {
                    foreach (Oid oid in usage.EnhancedKeyUsages)
                    {
                        if (oid.Value == ClientAuthenticationOid)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when the certificate's RSA private key can be had; throws when the key store
        /// refuses it.
        /// </summary>
        public static bool GetCertificatePrivateKeyTwo(X509Certificate2 cert)
        {
            return cert.HasPrivateKey && cert.GetRSAPrivateKey() != null;
        }
    }
}
