/*
 * Wraps the top-level JSON "action" array as ActionBaseDto entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace OnlineSignerLocal.Model.DTOs
{
    public class DetailsDto
    {
        [JsonProperty("action")]
        public List<ActionBaseDto> ActionBase { get; set; }
    }
}
