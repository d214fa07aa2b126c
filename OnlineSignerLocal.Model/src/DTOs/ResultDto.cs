/*
 * Holds a status, message and parameter. The JSON keys for status and message carry an @ prefix,
 * while Parameter uses its default property name.
 */
using Newtonsoft.Json;

namespace OnlineSignerLocal.Model.DTOs
{
    #region

    #endregion

    public class ResultDto
    {
        #region Public properties

        [JsonProperty(@"@status")]
        public string Status { get; set; }

        [JsonProperty(@"@message")]
        public string Message { get; set; }

        public string Parameter { get; set; }

        #endregion
    }
}
