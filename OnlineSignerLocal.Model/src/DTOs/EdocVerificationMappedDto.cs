/*
 * Flattens an EdocVerificationDto into status, message, time and cast action entries, leaving out
 * the localized result and Parameter.
 */
using System.Collections.Generic;
using System.Linq;

namespace OnlineSignerLocal.Model.DTOs
{

    #region

    #endregion

    public class EdocVerificationMappedDto
    {
        #region Public properties

        public string AllStatus { get; set; }

        public string Description { get; set; }

        public string VerificationTime { get; set; }

        public List<ActionBaseMappedDto> ActionBase { get; set; }

        #endregion

        #region

        /// <summary>
        /// Every access is null-conditional, so a null source or a missing Result or Details leaves
        /// the matching fields null instead of throwing. ActionBase is null, not empty, when no
        /// details list exists.
        /// </summary>
        public static implicit operator EdocVerificationMappedDto(EdocVerificationDto edocVerification)
        {
            return new EdocVerificationMappedDto
            {
                AllStatus = edocVerification?.Result?.Status,
                Description = edocVerification?.Result?.Message,
                ActionBase = edocVerification?.Details?.ActionBase
                    ?.Select(item => (ActionBaseMappedDto) item)
                    .ToList(),
                VerificationTime = edocVerification?.VerificationTime
            };
        }

        #endregion
    }
}
