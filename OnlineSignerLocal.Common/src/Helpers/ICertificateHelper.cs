/*
 * Declares one lookup that takes a signing certificate's serial number.
 */
namespace OnlineSignerLocal.Common.Helpers
{
    public interface ICertificateHelper
    {
        CertificatesDto ReadCertificatesBySignCertificate(string signSerial);
    }
}
