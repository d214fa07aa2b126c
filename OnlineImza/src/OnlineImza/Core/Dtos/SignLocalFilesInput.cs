/*
 * Request to sign local files with an authentication certificate. Validate checks the file list
 * and each entry.
 */
using System.Collections.Generic;
using Common;

namespace OnlineImza.Core.Dtos
{
    public class SignLocalFilesInput: IInputDto
    {
        public List<FileDetails> Files { get; set; }
        public string AuthCertificateSerialNumber { get; set; }

        internal static ValidationResult Validate(SignLocalFilesInput input)
        {
            if(input==null)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef,"input is null");
            if(input.Files==null)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef,"files is null");
            // Only one or two files pass; zero or three or more are rejected.
            if(input.Files.Count == 0 || input.Files.Count >= 3)
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef,"files count must be greater than 0 and less than 3");
            // Stops at the first file with an empty name or null RawData.
            // AuthCertificateSerialNumber is not checked here.
            for (int i = 0; i < input.Files.Count; i++)
            {
                if(string.IsNullOrEmpty(input.Files[i].FileName))
                     return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "FileName is null");
                if(input.Files[i].RawData==null)
                    return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "RawData is null");

            }
            return ValidationResult.CreateSuccessResult();
        }

    }
}
