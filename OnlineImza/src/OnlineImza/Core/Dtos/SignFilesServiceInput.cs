/*
 * Request to a remote signing service, carrying credentials, the authentication and signing
 * certificate serial numbers, a request id and the files. Validate checks these fields in a fixed
 * order and returns the first failure.
 */
using System.Collections.Generic;
using Common;

namespace OnlineImza.Core.Dtos
{
    public class SignFilesServiceInput : IInputDto
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string AuthCertificateSerialNumber { get; set; }
        public string SignCertificateSerialNumber { get; set; }
        public string RequestId { get; set; }
        public ICollection<FileDetails> Files { get; set; }



        /// <summary>
        /// Returns on the first problem, so only one message reaches the caller. For example, a
        /// request missing both RequestId and Files reports only "Missing Unique requestId".
        /// </summary>
        internal static ValidationResult Validate(SignFilesServiceInput input)
        {
            if(input==null)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef,"Input is null");
            if (string.IsNullOrEmpty(input.AuthCertificateSerialNumber))
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Missing Authentication Certificate Serial Number");
            if (string.IsNullOrEmpty(input.SignCertificateSerialNumber))
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Missing Signing Certificate Serial Number");
            // User and Password are tested together and share one message.
            if (string.IsNullOrEmpty(input.User) || string.IsNullOrEmpty(input.Password))
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Missing credentials");
            if (string.IsNullOrEmpty(input.RequestId))
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Missing Unique requestId");
            // Only the collection is checked, not each FileDetails inside it.
            if (input.Files == null || input.Files.Count == 0)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Missing files to sign");
            return ValidationResult.CreateSuccessResult();
        }
    }
}
