/*
 * Request to a remote verification service with credentials, a request id and the e-document
 * bytes. Validate returns the first missing or invalid field.
 */
using System;
using Common;

namespace OnlineImza.Core.Dtos
{
    public class VerifyEdocServiceInput : IInputDto
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string RequestId { get; set; }
        public string FileName { get; set; }
        public byte[] FileBytes { get; set; }

        internal static ValidationResult Validate(VerifyEdocServiceInput input)
        {
            if (input == null)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Input is null");
            if (string.IsNullOrEmpty(input.User) || string.IsNullOrEmpty(input.Password))
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Missing credentials");
            if (string.IsNullOrEmpty(input.RequestId))
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "requestId required");
            // EndsWith here is case-sensitive, so "file.EDOC" is rejected while "file.edoc"
            // passes.
            if (string.IsNullOrEmpty(input.FileName) || !input.FileName.EndsWith(".edoc"))
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "fileName required and must have .edoc extension");
            // Only null fails, so an empty byte array passes.
            if (input.FileBytes == null)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "fileBytes required");
            return ValidationResult.CreateSuccessResult();
        }
    }
}
