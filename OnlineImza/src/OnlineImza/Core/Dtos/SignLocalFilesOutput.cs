/*
 * Result of signing local files, where StatusCode 0 means success and any other value is an error
 * code.
 */
namespace OnlineImza.Core.Dtos
{
    public class SignLocalFilesOutput
    {
        public FileDetails EdocFile { get; set; }
        public int  StatusCode { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Success always uses StatusCode 0 and a null Message.
        /// </summary>
        internal static SignLocalFilesOutput CreateSuccessOutput(FileDetails edocFile)
        {
            return new SignLocalFilesOutput
            {
                EdocFile = edocFile,
                StatusCode = 0,
                Message = null
            };
        }
        internal static SignLocalFilesOutput CreateErrorOutput(int errorCode, string errorDetails)
        {
            return new SignLocalFilesOutput
            {
                StatusCode = errorCode,
                Message = errorDetails
            };
        }
    }
}
