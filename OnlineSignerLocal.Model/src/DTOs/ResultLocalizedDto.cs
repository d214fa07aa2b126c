/*
 * Has the same @-prefixed status and message JSON shape as ResultDto, but without the parameter
 * field.
 */
using Newtonsoft.Json;

namespace OnlineSignerLocal.Model.DTOs
{
    #region

    #endregion

    public class ResultLocalizedDto
    {
        #region Public properties

        [JsonProperty(@"@status")]
        public string Status { get; set; }

        [JsonProperty(@"@message")]
        public string Message { get; set; }

        #endregion
    }
}
