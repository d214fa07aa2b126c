/*
 * Code and message carried by a failed ValidationResult.
 */
namespace Common
{
    public class ValidationError
    {
        public int ErrorCode { get; set; }
        public string ErrorDetails { get; set; }
    }
}
