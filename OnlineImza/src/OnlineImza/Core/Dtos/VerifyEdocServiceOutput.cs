/*
 * Verification service result: the result XML or an error code with details.
 */
namespace OnlineImza.Core.Dtos
{
    public class VerifyEdocServiceOutput : Common.IOutputDto
    {
        public string ValidationResultXml { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorDetails { get; set; }

        /// <summary>
        /// ValidationResultXml stays null when this is used.
        /// </summary>
        internal static VerifyEdocServiceOutput CreateErrorOutput(int errorCode, string errorDetails)
        {
            return new VerifyEdocServiceOutput
                {
                   ErrorCode = errorCode,ErrorDetails = errorDetails
                };
        }
    }
}
