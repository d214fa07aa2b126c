/*
 * Outcome of an input check, built only through two factory methods.
 */
namespace Common
{
    public class ValidationResult
    {
        public ValidationStatus Status { get; set; }
        public ValidationError Error { get; set; }

        /// <summary>
        /// Success leaves Error null, so callers must test Status before reading Error.
        /// </summary>
        public static ValidationResult CreateSuccessResult()
        {
            return new ValidationResult
                {
                    Status = ValidationStatus.Success
                };
        }

        /// <summary>
        /// Failure wraps the given code and details in a new ValidationError.
        /// </summary>
        public static ValidationResult CreateErrorResult(int errorCode, string errorDetails)
        {
            return new ValidationResult
                {
                    Status = ValidationStatus.Failure, 
                    Error = new ValidationError
                        {
                            ErrorCode = errorCode,
                            ErrorDetails = errorDetails
                        }
                };
        }
    }
}
