/*
 * Carries a signing request of a TSA client name, a certificate serial number and a file list.
 */
using OnlineSignerLocal.Model.DTOs;
using System.Collections.Generic;

namespace OnlineSignerLocal.Model.Inputs
{
    public class EdocSignInput : Input
    {
        public string TsaClientName { get; set; }

        public string SignCertificateSerialNumber { get; set; }

        public List<FileDetailDto> Files { get; set; }
    }
}
