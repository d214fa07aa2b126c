/*
 * Result of a signing service call: the signed file or an error.
 */
namespace OnlineImza.Core.Dtos
{
    public class SignFilesServiceOutput
    {
        public FileDetails EdocFile { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorDetails { get; set; }

        /// <summary>
        /// EdocFile stays null, so callers must check ErrorCode before using it.
        /// </summary>
        internal static SignFilesServiceOutput CreateErrorOutput(int errorCode, string errorDetails)
        {
            return new SignFilesServiceOutput
                {
                    ErrorCode = errorCode,
                    ErrorDetails = errorDetails
                };
        }
    }
}
