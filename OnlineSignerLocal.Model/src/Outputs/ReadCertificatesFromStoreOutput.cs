/*
 * Returns a list of certificate DTOs as an Output subtype for LogicResult.
 */
using OnlineSignerLocal.Model.DTOs;
using System.Collections.Generic;

namespace OnlineSignerLocal.Model.Outputs
{
    public class ReadCertificatesFromStoreOutput : Output
    {
        public List<CertificateDto> Certificates { get; set; }
    }
}
