/*
 * Request to verify an e-document at a path.
 */
using Common;

namespace OnlineImza.Core.Dtos
{
    public class VerifyEdocInput : IInputDto
    {
        public string EdocFilePath { get; set; }

        internal static ValidationResult Validate(VerifyEdocInput input)
        {
            // Only a null input fails; EdocFilePath may be empty.
            if (input == null)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Input is null");
            return ValidationResult.CreateSuccessResult();
        }
    }
}
