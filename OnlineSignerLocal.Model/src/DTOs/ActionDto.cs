/*
 * Holds one leaf verification action from JSON and a trimmed mapped copy. The implicit conversion
 * keeps Id, Object and Result and drops the localized fields.
 */
using Newtonsoft.Json;

namespace OnlineSignerLocal.Model.DTOs
{
    public class ActionDto
    {
        [JsonProperty("@id")]
        public string Id { get; set; }
        [JsonProperty("@localized_id")]
        public string Localized_id { get; set; }
        [JsonProperty("@object")]
        public string Object { get; set; }
        public ResultDto Result { get; set; }
        public ResultLocalizedDto ResultLocalized { get; set; }
    }

    public class ActionMappedDto
    {
        public string Id { get; set; }
        public string Object { get; set; }
        public ResultMappedDto Result { get; set; }

        public static implicit operator ActionMappedDto(ActionDto action)
        {
            // Result is assigned through a conversion from ResultDto to ResultMappedDto.
            return new ActionMappedDto
            {
                Id = action.Id,
                Object = action.Object,
                Result = action.Result
            };
        }
    }
}
