/*
 * Result of validating an e-document: result XML and text, the original files, and a status code
 * with a message.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace OnlineImza.Core.Dtos
{
    public class ValidateEdocServiceOutput 
    {
        public string ValidationResultXml { get; set; }
        public int StatusCode { get; set; }

        public string Message { get; set; }
        public string ValidationResult { get; set; }

        public List<FileDetails> OriginalFiles { get; set; }

        /// <summary>
        /// The error output sets only StatusCode and Message.
        /// </summary>
        internal static ValidateEdocServiceOutput CreateErrorOutput(int errorCode, string errorDetails)
        {
            return new ValidateEdocServiceOutput
            {
                StatusCode = errorCode,
                Message = errorDetails
            };
        }
    }
}
