using System.Security.Cryptography.X509Certificates;

namespace OnlineSignerLocal.Common.Helpers
{
    /// <summary>
    /// A signing certificate and the authentication certificate paired with it in the store.
    /// </summary>
    public class CertificatesDto
    {
        public X509Certificate2 SignCertificateFromStore { get; set; }

        public X509Certificate2 AuthCertificateFromStore { get; set; }
    }
}
