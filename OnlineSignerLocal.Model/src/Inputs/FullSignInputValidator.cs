/*
 * Validates a full-sign request with FluentValidation. Enum-backed strings must match a member
 * name exactly, and the serial number must be 28 characters long. The file list must be non-empty
 * with distinct names, and it may hold only one file when any name contains ".edoc". Each file is
 * then checked by the nested validator for a legal name and non-empty data.
 */
using FluentValidation;
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Common.Resources;
using OnlineSignerLocal.Model.DTOs;
using System.IO;
using System.Linq;

namespace OnlineSignerLocal.Model.Inputs
{
    public class FullSignInputValidator : AbstractValidator<FullSignInput>
    {
        public FullSignInputValidator()
        {
            RuleFor(t => t.TsaClientName)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "TsaClientName"))
                .Must(x => System.Enum.GetNames(typeof(TsaClients)).Contains(x)).WithMessage((x => string.Format(Resource.NOTFOUND, "TsaClientName")));
            RuleFor(t => t.SignFormat)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "SignFormat"))
                .Must(x => System.Enum.GetNames(typeof(SignFormats)).Contains(x)).WithMessage((x => string.Format(Resource.NOTFOUND, "SignFormat")));
            RuleFor(t => t.SignCertificateSerialNumber)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "SignCertificateSerialNumber"))
                .Length(28).WithMessage((x => string.Format(Resource.LENGTHMUSTBE, "SignCertificateSerialNumber", 28)));
            // Names are compared ordinally, so "a.pdf" and "A.pdf" pass, while two "a.pdf" entries
            // fail.
            RuleFor(t => t.Files)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "Files"))
                .Must(x => x != null && x.Count > 0).WithMessage(x => string.Format(Resource.NOTEMPTY, "Files"))
                .Must(x => x != null && x.Select(s => s.Name).Distinct().Count() == x.Count).WithMessage(x => (Resource.SAMENAMES));
            // The ".edoc" check matches anywhere in a name, not just at the end; for example,
            // "x.edoc.pdf" also limits the list to one file.
            When(t => t.Files != null && t.Files.Any(p => p.Name != null && p.Name.Contains(".edoc")), () =>
                RuleFor(t => t.Files)
                    .Must(x => x != null && x.Count == 1).WithMessage(x => Resource.INVALIDEXTENSION)
                );
            RuleForEach(t => t.Files).SetValidator(new FullSignInputFileDetailDtoValidator());
        }
    }

    public class FullSignInputFileDetailDtoValidator : AbstractValidator<FileDetailDto>
    {
        public FullSignInputFileDetailDtoValidator()
        {
            RuleFor(t => t.Name)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "Name"))
                .Must(x => x != null && x.Split(Path.GetInvalidFileNameChars()).Length == 1).WithMessage(x => string.Format(Resource.ISINVALID, "Name"));
            RuleFor(t => t.RawData)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "RawData"))
                .Must(x => x != null && x.Length > 0).WithMessage(x => string.Format(Resource.NOTEMPTY, "RawData"));
        }
    }
}
