/*
 * Defines a signing request of files, format, detached flag and certificate serial number, with
 * FluentValidation rules tied to it by the Validator attribute. The top validator checks the
 * serial number and format, requires a non-empty file list with distinct names, and limits a list
 * holding any ".edoc" name to one file. RuleForEach then passes every file to the per-file
 * validator, which checks its name and content.
 */
using FluentValidation;
using FluentValidation.Attributes;
using OnlineSignerLocal.Common;
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Common.Resources;
using OnlineSignerLocal.Model.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace OnlineSignerLocal.Model.Inputs
{
    [Validator(typeof(BaseSignInputValidator))]
    public class BaseSignInput : Input
    {
        public byte[] SignatureFileRawData { get; set; }

        public string SignFormat { get; set; }

        public bool IsDetached { get; set; }

        public string SignCertificateSerialNumber { get; set; }

        public List<FileDetailDto> Files { get; set; }
    }

    public class BaseSignInputValidator : AbstractValidator<BaseSignInput>
    {
        public BaseSignInputValidator()
        {
            // Length(28) accepts exactly 28 characters, so a 27- or 29-character serial fails with
            // LENGTHMUSTBE.
            this.RuleFor(t => t.SignCertificateSerialNumber)
                .NotEmpty().WithMessage(x => String.Format(Resource.NOTEMPTY, "SignCertificateSerialNumber"))
                .Length(28).WithMessage(x => String.Format(Resource.LENGTHMUSTBE, "SignCertificateSerialNumber", 28));

            // Contains compares against enum member names case-sensitively, so a numeric string
            // such as "0" or a differently cased name is reported as NOTFOUND.
            this.RuleFor(t => t.SignFormat)
                .NotEmpty().WithMessage(x => String.Format(Resource.NOTEMPTY, "SignFormat"))
                .Must(x => Enum.GetNames(typeof(SignFormats)).Contains(x)).WithMessage(x => String.Format(Resource.NOTFOUND, "SignFormat"));

            // Distinct uses default string equality, so "a.pdf" twice fails with SAMENAMES but
            // "a.pdf" and "A.pdf" pass.
            this.RuleFor(t => t.Files)
                .NotEmpty().WithMessage(x => String.Format(Resource.NOTEMPTY, "Files"))
                .Must(x => x != null && x.Count > 0).WithMessage(x => String.Format(Resource.NOTEMPTY, "Files"))
                .Must(x => (x != null) && (x.Select(s => s.Name).Distinct().Count() == x.Count)).WithMessage(x => Resource.SAMENAMES);

            // Contains matches ".edoc" anywhere in the name, so "x.edoc" together with "y.pdf"
            // fails with INVALIDEXTENSION.
            this.RuleFor(t => t.Files)
                .Must(x => x != null && x.Count == 1)
                .When(x => x.Files != null && x.Files.Any(p => p.Name != null && p.Name.Contains(".edoc"))).WithMessage(x => Resource.INVALIDEXTENSION);

            this.RuleForEach(t => t.Files)
                .SetValidator(new BaseSignInputFileDetailDtoValidator());
        }
    }

    public class BaseSignInputFileDetailDtoValidator : AbstractValidator<FileDetailDto>
    {
        public BaseSignInputFileDetailDtoValidator()
        {
            // Splitting on invalid file-name characters yields one piece only when none occur;
            // "a/b" gives two pieces and fails.
            this.RuleFor(t => t.Name)
                .NotEmpty().WithMessage(x => String.Format(Resource.NOTEMPTY, "Name"))
                .Must(x => x != null && x.Split(Path.GetInvalidFileNameChars()).Length == 1).WithMessage(x => String.Format(Resource.ISINVALID, "Name"));

            this.RuleFor(t => t.RawData)
                .NotEmpty().WithMessage(x => String.Format(Resource.NOTEMPTY, "RawData"))
                .Must(x => x != null && x.Length > 0).WithMessage(x => String.Format(Resource.NOTEMPTY, "RawData"));
        }
    }
}
