/*
 * Contract for outputs that report an integer error code and details.
 */
namespace Common
{
    public interface IOutputDto
    {
        int ErrorCode { get; set; }
        string ErrorDetails { get; set; }
    }
}
