/*
 * Signing turns DTO files into signed container bytes; verification and listing read container
 * bytes back; a null timestamp URL gives an untimestamped signature.
 */
using OnlineSignerLocal.Model.DTOs;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace OnlineSignerLocal.Core.Interfaces
{
    public interface IEdocManager
    {
        EdocVerificationMappedDto VerifyAll(byte[] bytes);

        SignFilesDto Sign(List<FileDetailDto> files, X509Certificate2 signCertificate, X509Certificate2 authCertificate, string timeStampUrl = null);

        List<FileDetailDto> GetFiles(byte[] bytes);
    }
}
