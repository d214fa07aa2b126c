/*
 * Supplies store certificates, the formats allowed per certificate, and the names of all formats
 * and timestamp providers.
 */
using OnlineSignerLocal.Model.DTOs;
using System.Collections.Generic;

namespace OnlineSignerLocal.Core.Interfaces
{
    public interface IManager
    {
        List<string> GetSupportedFormats(string serialNumber);

        List<CertificateDto> ReadCertificatesFromStore();

        List<string> SignFormats();

        List<string> TsaClients();
    }
}
