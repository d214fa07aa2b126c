/*
 * Holds the same fields as BaseSignInput plus a TSA client name, but does not derive from it, so
 * BaseSignInputValidator does not apply. The Validator attribute binds it to
 * FullSignInputValidator instead.
 */
using FluentValidation.Attributes;
using System.Collections.Generic;
using OnlineSignerLocal.Model.DTOs;

namespace OnlineSignerLocal.Model.Inputs
{
    [Validator(typeof(FullSignInputValidator))]
    public class FullSignInput : Input
    {
        public byte[] SignatureFileRawData { get; set; }

        public string SignFormat { get; set; }

        public string TsaClientName { get; set; }

        public bool IsDetached { get; set; }

        public string SignCertificateSerialNumber { get; set; }

        public List<FileDetailDto> Files { get; set; }
    }
}
