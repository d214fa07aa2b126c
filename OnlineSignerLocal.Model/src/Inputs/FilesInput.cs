/*
 * Defines a request made of a format name and raw bytes, with FluentValidation rules linked
 * through the Validator attribute. The format must be non-empty and name a SignFormats member, and
 * the byte array must be non-null with at least one byte.
 */
using FluentValidation;
using FluentValidation.Attributes;
using OnlineSignerLocal.Common;
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Common.Resources;
using System;
using System.Linq;

namespace OnlineSignerLocal.Model.Inputs
{
    [Validator(typeof(GetFilesInputValidator))]
    public class FilesInput : Input
    {
        public string SignFormat { get; set; }

        public byte[] RawData { get; set; }
    }

    public class GetFilesInputValidator : AbstractValidator<FilesInput>
    {
        public GetFilesInputValidator()
        {
            // Matching is by enum member name and case-sensitive, so a numeric string such as "0"
            // fails.
            this.RuleFor(t => t.SignFormat)
                .NotEmpty().WithMessage(x => String.Format(Resource.NOTEMPTY, "SignFormat"))
                .Must(x => Enum.GetNames(typeof(SignFormats)).Contains(x)).WithMessage(x => String.Format(Resource.NOTFOUND, "SignFormat"));

            this.RuleFor(t => t.RawData)
                .NotEmpty().WithMessage(x => String.Format(Resource.NOTEMPTY, "RawData"))
                .Must(x => x != null && x.Length > 0).WithMessage(x => String.Format(Resource.NOTEMPTY, "RawData"));
        }
    }
}
