// Stand-in for FluentValidation.WebApi.FluentValidationModelValidatorProvider of the FluentValidation.WebApi
// package, which is not served here: during Web API model validation, a model whose type carries
// [Validator] is run through that validator and each failure goes into ModelState under its property name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Metadata;
using System.Web.Http.Validation;
using FluentValidation.Attributes;

namespace FluentValidation.WebApi
{
    public class FluentValidationModelValidatorProvider : ModelValidatorProvider
    {
        public static void Configure(HttpConfiguration configuration)
        {
            configuration.Services.Add(typeof(ModelValidatorProvider), new FluentValidationModelValidatorProvider());
        }

        public override IEnumerable<ModelValidator> GetValidators(ModelMetadata metadata, IEnumerable<ModelValidatorProvider> validatorProviders)
        {
            var attribute = (ValidatorAttribute)Attribute.GetCustomAttribute(metadata.ModelType, typeof(ValidatorAttribute));

            if (attribute == null)
            {
                return Enumerable.Empty<ModelValidator>();
            }

            // Here the validator is always built from the attribute's type with
            // Activator.CreateInstance on every call. The package's provider gets it from a
            // validator factory that can be set through Configure.
            return new ModelValidator[] { new FluentValidationModelValidator(validatorProviders, (IValidator)Activator.CreateInstance(attribute.ValidatorType)) };
        }

        private sealed class FluentValidationModelValidator : ModelValidator
        {
            private readonly IValidator _validator;

            public FluentValidationModelValidator(IEnumerable<ModelValidatorProvider> validatorProviders, IValidator validator)
                : base(validatorProviders)
            {
                _validator = validator;
            }

            public override IEnumerable<ModelValidationResult> Validate(ModelMetadata metadata, object container)
            {
                if (metadata.Model == null)
                {
                    return Enumerable.Empty<ModelValidationResult>();
                }

                return _validator.Validate(new ValidationContext<object>(metadata.Model)).Errors
                    .Select(error => new ModelValidationResult { MemberName = error.PropertyName, Message = error.ErrorMessage })
                    .ToList();
            }
        }
    }
}
