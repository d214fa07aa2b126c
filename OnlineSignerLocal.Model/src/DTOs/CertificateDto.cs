/*
 * Carries a certificate's serial number and subject.
 */
using Newtonsoft.Json;

namespace OnlineSignerLocal.Model.DTOs
{
    public class CertificateDto
    {
        public string SerialNumber { get; set; }
        public string Subject { get; set; }
    }
}
