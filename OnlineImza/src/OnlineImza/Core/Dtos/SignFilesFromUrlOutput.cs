/*
 * Result of signing files fetched from a URL: the signed file or an error.
 */
namespace OnlineImza.Core.Dtos
{
    public class SignFilesFromUrlOutput
    {
        public FileDetails EdocFile { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorDetails { get; set; }

        /// <summary>
        /// Sets only the error fields, so EdocFile stays null.
        /// </summary>
        internal  static SignFilesFromUrlOutput CreateErrorOutput(int errorCode, string errorDetails)
        {
            return new SignFilesFromUrlOutput
            {
                ErrorCode = errorCode,
                ErrorDetails = errorDetails
            };
        }

    }
}
