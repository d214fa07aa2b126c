/*
 * Validates a sign-formats request, which carries only a certificate serial number. The Validator
 * attribute links the class to its validator for attribute-based lookup.
 */
using FluentValidation;
using FluentValidation.Attributes;
using OnlineSignerLocal.Common.Resources;

namespace OnlineSignerLocal.Model.Inputs
{
    [Validator(typeof(SignFormatsInputValidator))]
    public class SignFormatsInput : Input
    {
        public string SerialNumber { get; set; }
    }

    public class SignFormatsInputValidator : AbstractValidator<SignFormatsInput>
    {
        public SignFormatsInputValidator()
        {
            // The serial number must be exactly 28 characters, the same as in
            // FullSignInputValidator.
            RuleFor(t => t.SerialNumber)
                .NotEmpty().WithMessage(x => string.Format(Resource.NOTEMPTY, "SerialNumber"))
                .Length(28).WithMessage((x => string.Format(Resource.LENGTHMUSTBE, "SerialNumber", 28)));
        }
    }
}
