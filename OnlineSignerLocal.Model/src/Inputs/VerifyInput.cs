/*
 * Validates a verify request. The sign format must exactly match a SignFormats member name, and
 * RawData must be a non-empty array. SignatureFileRawData has no rule here.
 */
using FluentValidation;
using FluentValidation.Attributes;
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Common.Resources;
using System;
using System.Linq;

namespace OnlineSignerLocal.Model.Inputs
{
    [Validator(typeof(VerifyInputValidator))]
    public class VerifyInput : Input
    {
        public byte[] SignatureFileRawData { get; set; }
        public string SignFormat { get; set; }
        public byte[] RawData { get; set; }
    }

    public class VerifyInputValidator : AbstractValidator<VerifyInput>
    {
        public VerifyInputValidator()
        {
            // The comparison is case-sensitive against the enum member names, so "pades" fails if
            // the member is "PAdES".
            RuleFor(t => t.SignFormat)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "SignFormat"))
                .Must(x => System.Enum.GetNames(typeof(SignFormats)).Contains(x)).WithMessage((x => string.Format(Resource.NOTFOUND, "SignFormat")));
            RuleFor(t => t.RawData)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "RawData"))
                .Must(x => x != null && x.Length > 0).WithMessage(x => string.Format(Resource.NOTEMPTY, "RawData"));
        }
    }
}
