/*
 * Request to validate an e-document identified by FileID, with a Url field.
 */
using Common;
using OnlineImza.Core.Exceptions;

namespace OnlineImza.Core.Dtos
{
    public class ValidateEdocFromUrlServiceInput
    {
        public string Url { get; set; }
        public string FileID { get; set; }
        
        internal static ValidationResult Validate(ValidateEdocFromUrlServiceInput input)
        {
            if(input==null)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef,"Input is null");
            // Only FileID is required to be non-null. An empty string passes, and Url is not
            // checked.
            if(input.FileID == null)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "File Ids are empty.");
            return ValidationResult.CreateSuccessResult();
        }
    }
}
