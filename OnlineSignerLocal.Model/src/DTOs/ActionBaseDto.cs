/*
 * Defines the verification-report action tree as deserialized from JSON and a flattened mapped
 * form. ActionBaseDto nests child actions; its implicit conversion walks the tree recursively,
 * converting leaf actions with ActionMappedDto's conversion. The localized fields are dropped
 * during mapping.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace OnlineSignerLocal.Model.DTOs
{
    public class ActionBaseDto
    {
        [JsonProperty("@id")]
        public string Id { get; set; }
        [JsonProperty("@localized_id")]
        public string Localized_id { get; set; }
        [JsonProperty("@object")]
        public string Object { get; set; }
        public string VerificationTime { get; set; }
        public ResultDto Result { get; set; }
        public ResultLocalizedDto ResultLocalized { get; set; }

        /// <summary>
        /// Filled from a JSON key spelled "Action"; the lowercase key "action" matches ActionBase
        /// exactly.
        /// </summary>
        public List<ActionDto> Action { get; set; }

        [JsonProperty("action")]
        public List<ActionBaseDto> ActionBase { get; set; }
    }

    public class ActionBaseMappedDto
    {
        public string Id { get; set; }
        public string Object { get; set; }
        public string VerificationTime { get; set; }
        public ResultMappedDto Result { get; set; }

        public List<ActionMappedDto> Action { get; set; }

        public List<ActionBaseMappedDto> ActionBase { get; set; }

        public static implicit operator ActionBaseMappedDto(ActionBaseDto actionBase)
        {
            // Null child lists stay null; non-empty ones are converted element by element,
            // recursing through nested ActionBase entries. Result relies on a conversion to
            // ResultMappedDto.
            var actionBaseMappedDto = new ActionBaseMappedDto()
            {
                Id = actionBase.Id,
                Object = actionBase.Object,
                Result = actionBase.Result,
                VerificationTime = actionBase.VerificationTime,
                ActionBase = actionBase.ActionBase?.Select(item => (ActionBaseMappedDto)item).ToList(),
                Action = actionBase.Action?.Select(item => (ActionMappedDto)item).ToList()
            };

            return actionBaseMappedDto;
        }
    }
}
