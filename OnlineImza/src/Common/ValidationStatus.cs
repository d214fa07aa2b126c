/*
 * Status of a ValidationResult: Success or Failure.
 */
namespace Common
{
    public enum ValidationStatus
    {
        Success,Failure
    }
}
