// Stand-in for FluentValidation.Attributes.ValidatorAttribute of the FluentValidation.WebApi package, which is
// not served here (FluentValidation 9.5.4 has no Attributes namespace): names the validator type of a model.
using System;

namespace FluentValidation.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ValidatorAttribute : Attribute
    {
        public ValidatorAttribute(Type validatorType)
        {
            ValidatorType = validatorType;
        }

        public Type ValidatorType { get; }
    }
}
