/*
 * Pins down, message by message and in order, what the input validators report for valid, empty
 * and malformed inputs. Every test passes its input through Errors and compares the flattened
 * result with an exact array, so a reordered, missing or repeated message also fails the test.
 * Errors builds a fresh configuration on each call, so no validator setup is shared between cases.
 * Files supplies entries with a one-byte payload, so only the names decide the file rules.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Controllers;
using FluentValidation.WebApi;
using OnlineSignerLocal.Model.DTOs;
using OnlineSignerLocal.Model.Inputs;
using Xunit;

namespace OnlineSignerLocal.Model.Tests
{
    /// <summary>
    /// The validators run as the Host runs them: Web API's body model validation with the
    /// FluentValidation provider configured; the errors are read back from ModelState.
    /// </summary>
    public class InputValidatorTests
    {
        /// <summary>
        /// Exactly 28 characters (10 + 6 + 10 + 2), the length the serial-number rules demand.
        /// </summary>
        private const string Serial = "0123456789ABCDEF0123456789AB";

        /// <summary>
        /// Returns one "key: message" string per ModelState error, taken key by key and then error
        /// by error within each key.
        /// </summary>
        private static string[] Errors(object input)
        {
            var configuration = new HttpConfiguration();
            // Registers the FluentValidation provider on this configuration; without it the
            // validator rules would not be consulted and ModelState would stay empty.
            FluentValidationModelValidatorProvider.Configure(configuration);
            // The action context carries the configuration, and its ModelState is where the body
            // validator records every failure.
            var actionContext = new HttpActionContext { ControllerContext = new HttpControllerContext { Configuration = configuration } };

            // The "input" prefix roots every key, giving keys such as "input.SignFormat" or
            // "input.Files[1].Name".
            configuration.Services.GetBodyModelValidator().Validate(input, input.GetType(), configuration.Services.GetModelMetadataProvider(), actionContext, "input");

            // A key with two failures, such as "input.SignFormat" holding both "must not be empty"
            // and "not found", yields two strings in that order.
            return actionContext.ModelState.SelectMany(pair => pair.Value.Errors.Select(error => pair.Key + ": " + error.ErrorMessage)).ToArray();
        }

        /// <summary>
        /// Each file gets RawData { 1 }, so the RawData rule passes and duplicate or .edoc names
        /// are the only variable.
        /// </summary>
        private static List<FileDetailDto> Files(params string[] names) => names.Select(name => new FileDetailDto { Name = name, RawData = new byte[] { 1 } }).ToList();

        [Fact]
        public void ValidInputs_LeaveModelStateValid()
        {
            // Distinct plain names with "Edoc" and a 28-character serial pass; a single .edoc file
            // is accepted only when it is alone, as the FullSignInput line shows.
            Assert.Empty(Errors(new BaseSignInput { SignFormat = "Edoc", SignCertificateSerialNumber = Serial, Files = Files("a.txt", "b.txt") }));
            Assert.Empty(Errors(new FullSignInput { SignFormat = "Edoc", SignCertificateSerialNumber = Serial, Files = Files("a.edoc"), TsaClientName = "Default" }));
            Assert.Empty(Errors(new VerifyInput { SignFormat = "Edoc", RawData = new byte[] { 1 } }));
            Assert.Empty(Errors(new FilesInput { SignFormat = "Edoc", RawData = new byte[] { 1 } }));
            Assert.Empty(Errors(new SignFormatsInput { SerialNumber = Serial }));
        }

        [Fact]
        public void BaseSignInput_Rules()
        {
            // A default instance reports "Files must not be empty" twice, and the uniqueness rule
            // still fires on the absent list.
            Assert.Equal(new[]
            {
                "input.SignCertificateSerialNumber: SignCertificateSerialNumber must not be empty.",
                "input.SignFormat: SignFormat must not be empty.",
                "input.SignFormat: SignFormat not found.",
                "input.Files: Files must not be empty.",
                "input.Files: Files must not be empty.",
                "input.Files: File names must be unique."
            }, Errors(new BaseSignInput()));

            // Lowercase "edoc" is not found, so the format lookup is case-sensitive; "12" fails
            // only the length rule, and the three files trip both the duplicate-name and the
            // lone-.edoc rules.
            Assert.Equal(new[]
            {
                "input.SignCertificateSerialNumber: SignCertificateSerialNumber length must be 28.",
                "input.SignFormat: SignFormat not found.",
                "input.Files: File names must be unique.",
                "input.Files: An .edoc file must be sent on its own."
            }, Errors(new BaseSignInput { SignFormat = "edoc", SignCertificateSerialNumber = "12", Files = Files("a.txt", "a.txt", "c.edoc") }));

            // Only the second file reports, under its index: "b/c" fails the name rule and its
            // missing RawData is reported twice; the valid first entry adds nothing.
            Assert.Equal(new[]
            {
                "input.Files[1].Name: Name is invalid.",
                "input.Files[1].RawData: RawData must not be empty.",
                "input.Files[1].RawData: RawData must not be empty."
            }, Errors(new BaseSignInput { SignFormat = "Edoc", SignCertificateSerialNumber = Serial, Files = new List<FileDetailDto> { Files("a.txt")[0], new FileDetailDto { Name = "b/c" } } }));
        }

        [Fact]
        public void FullSignInput_Rules()
        {
            // For this type the TsaClientName errors come first and the serial reports only
            // emptiness, without a length message.
            Assert.Equal(new[]
            {
                "input.TsaClientName: TsaClientName must not be empty.",
                "input.TsaClientName: TsaClientName not found.",
                "input.SignFormat: SignFormat must not be empty.",
                "input.SignFormat: SignFormat not found.",
                "input.SignCertificateSerialNumber: SignCertificateSerialNumber must not be empty.",
                "input.Files: Files must not be empty.",
                "input.Files: Files must not be empty.",
                "input.Files: File names must be unique."
            }, Errors(new FullSignInput()));

            // "default" is not found while "Default" passes, so TSA names are also matched by
            // case; the .edoc rule fires because a .txt file accompanies it.
            Assert.Equal(new[]
            {
                "input.TsaClientName: TsaClientName not found.",
                "input.Files: An .edoc file must be sent on its own.",
                "input.Files[1].RawData: RawData must not be empty.",
                "input.Files[1].RawData: RawData must not be empty."
            }, Errors(new FullSignInput { SignFormat = "Edoc", SignCertificateSerialNumber = Serial, Files = new List<FileDetailDto> { Files("a.edoc")[0], new FileDetailDto { Name = "b.txt" } }, TsaClientName = "default" }));
        }

        [Fact]
        public void VerifyInput_And_FilesInput_Rules()
        {
            // "Pdf" is not a known format for either input, and an empty byte array is reported
            // twice like a missing one.
            var expected = new[]
            {
                "input.SignFormat: SignFormat not found.",
                "input.RawData: RawData must not be empty.",
                "input.RawData: RawData must not be empty."
            };

            Assert.Equal(expected, Errors(new VerifyInput { SignFormat = "Pdf", RawData = new byte[0] }));
            Assert.Equal(expected, Errors(new FilesInput { SignFormat = "Pdf", RawData = new byte[0] }));
            // Only the first message is checked, which shows that a missing SignFormat reports
            // emptiness before anything else.
            Assert.Equal("input.SignFormat: SignFormat must not be empty.", Errors(new FilesInput { RawData = new byte[] { 1 } })[0]);
        }

        /// <summary>
        /// A null serial reports only emptiness and a 4-character one only length, so each case
        /// yields exactly one message.
        /// </summary>
        [Theory]
        [InlineData(null, "input.SerialNumber: SerialNumber must not be empty.")]
        [InlineData("0123", "input.SerialNumber: SerialNumber length must be 28.")]
        public void SignFormatsInput_Rules(string serialNumber, string expected)
        {
            Assert.Equal(new[] { expected }, Errors(new SignFormatsInput { SerialNumber = serialNumber }));
        }
    }
}
