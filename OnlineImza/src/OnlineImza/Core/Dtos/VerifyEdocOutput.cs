/*
 * Verification result: the result XML or an error code with details.
 */
using System.Security.Cryptography.X509Certificates;

namespace OnlineImza.Core.Dtos
{
    public class VerifyEdocOutput : Common.IOutputDto
    {
        public string ValidationResultXml { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorDetails { get; set; }

        /// <summary>
        /// ValidationResultXml stays null on error.
        /// </summary>
        internal static VerifyEdocOutput CreateErrorOutput(int errorCode, string errorDetails)
        {
            return new VerifyEdocOutput
            {
                ErrorCode = errorCode,ErrorDetails = errorDetails
            };
        }
    }
}
