/*
 * Checks each service input DTO's static Validate against a valid instance and single-field
 * changes. Each result is compared as one compact string, so one assertion covers status, code and
 * text. Of turns a result into "ok" or "code text", and With builds a fresh valid input and
 * applies one change. Wording and casing differ between DTOs, and the expected strings pin them
 * exactly.
 */
using System;
using System.Collections.Generic;
using Common;
using OnlineImza.Core;
using OnlineImza.Core.Dtos;
using Xunit;

namespace OnlineImza.Tests
{
    /// <summary>
    /// Each DTO's checks run in order and the first failure is reported, always with code 2.
    /// </summary>
    public class InputDtoValidationTests
    {
        /// <summary>
        /// Error is read only when the status is not Success.
        /// </summary>
        private static string Of(ValidationResult result) =>
            result.Status == ValidationStatus.Success ? "ok" : result.Error.ErrorCode + " " + result.Error.ErrorDetails;

        /// <summary>
        /// valid is a factory rather than an instance, so each case starts from untouched data,
        /// including a new Files list.
        /// </summary>
        private static T With<T>(Func<T> valid, Action<T> change)
        {
            var input = valid();
            change(input);
            return input;
        }

        [Fact]
        public void SignFilesServiceInput_Rules()
        {
            Func<SignFilesServiceInput> valid = () => new SignFilesServiceInput { User = "u", Password = "p", AuthCertificateSerialNumber = "a", SignCertificateSerialNumber = "s", RequestId = "r", Files = new List<FileDetails> { new FileDetails() } };

            Assert.Equal("ok", Of(SignFilesServiceInput.Validate(valid())));
            Assert.Equal("2 Input is null", Of(SignFilesServiceInput.Validate(null)));
            // Both serials are blanked but only the authentication message comes back, so that
            // check runs before the signing one; an empty string counts as missing like null.
            Assert.Equal("2 Missing Authentication Certificate Serial Number", Of(SignFilesServiceInput.Validate(With(valid, i => { i.AuthCertificateSerialNumber = ""; i.SignCertificateSerialNumber = null; }))));
            Assert.Equal("2 Missing Signing Certificate Serial Number", Of(SignFilesServiceInput.Validate(With(valid, i => i.SignCertificateSerialNumber = null))));
            Assert.Equal("2 Missing credentials", Of(SignFilesServiceInput.Validate(With(valid, i => i.Password = ""))));
            Assert.Equal("2 Missing Unique requestId", Of(SignFilesServiceInput.Validate(With(valid, i => i.RequestId = null))));
            // An empty Files list counts as missing, not only a null one.
            Assert.Equal("2 Missing files to sign", Of(SignFilesServiceInput.Validate(With(valid, i => i.Files.Clear()))));
        }

        [Fact]
        public void SignLocalFilesInput_Rules()
        {
            Func<SignLocalFilesInput> valid = () => new SignLocalFilesInput { Files = new List<FileDetails> { new FileDetails { FileName = "a.txt", RawData = new byte[0] } } };

            Assert.Equal("ok", Of(SignLocalFilesInput.Validate(valid())));
            Assert.Equal("2 input is null", Of(SignLocalFilesInput.Validate(null)));
            Assert.Equal("2 files is null", Of(SignLocalFilesInput.Validate(With(valid, i => i.Files = null))));
            Assert.Equal("2 files count must be greater than 0 and less than 3", Of(SignLocalFilesInput.Validate(With(valid, i => i.Files.Clear()))));
            // A second file without FileName reaches the per-file check, so two files pass the
            // count rule while zero fail it.
            Assert.Equal("2 FileName is null", Of(SignLocalFilesInput.Validate(With(valid, i => i.Files.Add(new FileDetails { RawData = new byte[1] })))));
            Assert.Equal("2 RawData is null", Of(SignLocalFilesInput.Validate(With(valid, i => i.Files[0].RawData = null))));
        }

        [Fact]
        public void ValidateEdocFromUrlServiceInput_Rules()
        {
            // An empty FileID passes while a missing one fails, so among these cases only null
            // FileID is rejected.
            Assert.Equal("ok", Of(ValidateEdocFromUrlServiceInput.Validate(new ValidateEdocFromUrlServiceInput { FileID = "" })));
            Assert.Equal("2 Input is null", Of(ValidateEdocFromUrlServiceInput.Validate(null)));
            Assert.Equal("2 File Ids are empty.", Of(ValidateEdocFromUrlServiceInput.Validate(new ValidateEdocFromUrlServiceInput { Url = "http://127.0.0.1/" })));
        }

        [Fact]
        public void ValidateEdocServiceInput_Rules()
        {
            // An empty byte array passes; the fileBytes case fails with RawData left unset.
            Assert.Equal("ok", Of(ValidateEdocServiceInput.Validate(new ValidateEdocServiceInput { FileName = "x.edoc", RawData = new byte[0] })));
            Assert.Equal("2 Input is null", Of(ValidateEdocServiceInput.Validate(null)));
            // The extension check is case-sensitive: x.EDOC fails while x.edoc passes.
            Assert.Equal("2 fileName required and must have .edoc extension", Of(ValidateEdocServiceInput.Validate(new ValidateEdocServiceInput { FileName = "x.EDOC", RawData = new byte[0] })));
            Assert.Equal("2 fileBytes required", Of(ValidateEdocServiceInput.Validate(new ValidateEdocServiceInput { FileName = "x.edoc" })));
        }

        [Fact]
        public void VerifyEdocInput_Rules()
        {
            // A default VerifyEdocInput with no fields set passes.
            Assert.Equal("ok", Of(VerifyEdocInput.Validate(new VerifyEdocInput())));
            Assert.Equal("2 Input is null", Of(VerifyEdocInput.Validate(null)));
        }

        [Fact]
        public void VerifyEdocServiceInput_Rules()
        {
            Func<VerifyEdocServiceInput> valid = () => new VerifyEdocServiceInput { User = "u", Password = "p", RequestId = "r", FileName = "x.edoc", FileBytes = new byte[0] };

            Assert.Equal("ok", Of(VerifyEdocServiceInput.Validate(valid())));
            Assert.Equal("2 Input is null", Of(VerifyEdocServiceInput.Validate(null)));
            Assert.Equal("2 Missing credentials", Of(VerifyEdocServiceInput.Validate(With(valid, i => i.User = null))));
            Assert.Equal("2 requestId required", Of(VerifyEdocServiceInput.Validate(With(valid, i => i.RequestId = ""))));
            Assert.Equal("2 fileName required and must have .edoc extension", Of(VerifyEdocServiceInput.Validate(With(valid, i => i.FileName = "x.txt"))));
            Assert.Equal("2 fileBytes required", Of(VerifyEdocServiceInput.Validate(With(valid, i => i.FileBytes = null))));
        }
    }
}
