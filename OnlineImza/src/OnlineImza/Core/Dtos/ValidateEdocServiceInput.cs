/*
 * Holds an .edoc file's name and bytes as service input. Validate reports the first failed check,
 * in order: null input, bad file name, missing bytes; otherwise it returns success.
 */
using System;
using Common;

namespace OnlineImza.Core.Dtos
{
    public class ValidateEdocServiceInput:IInputDto
    {
        public string FileName { get; set; }
        public byte[] RawData { get; set; }

        internal static ValidationResult Validate(ValidateEdocServiceInput input)
        {
            if (input == null)
            {
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "Input is null");
            }
            else if (string.IsNullOrEmpty(input.FileName) || !input.FileName.EndsWith(".edoc"))
            {
                // The extension check is case-sensitive, so "report.EDOC" is rejected.
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "fileName required and must have .edoc extension");
            }
            else if (input.RawData==null)
            {
                // Only null is rejected here; an empty byte array passes.
                return ValidationResult.CreateErrorResult(ErrorCode.InvalidDataRef, "fileBytes required");
            }

            return ValidationResult.CreateSuccessResult();
        }

        public override string ToString()
        {
            // Returns just the file name, so the raw bytes never appear in text output.
            return FileName;
        }
    }
}
