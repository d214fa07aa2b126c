/*
 * Converts a DetailsDto into a form that holds only a list, casting each ActionBase entry to
 * ActionBaseMappedDto.
 */
using System.Collections.Generic;
using System.Linq;

namespace OnlineSignerLocal.Model.DTOs
{

    #region

    #endregion

    public class DetailsMappedDto
    {
        #region Properties

        public List<ActionBaseMappedDto> ActionBase { get; set; }

        #endregion

        #region

        public static implicit operator DetailsMappedDto(DetailsDto details)
        {
            // A null details object or a null ActionBase gives a result whose ActionBase is null,
            // not an empty list.
            return new DetailsMappedDto
            {
                ActionBase = details?.ActionBase
                    ?.Select(item => (ActionBaseMappedDto) item)
                    .ToList()
            };
        }

        #endregion
    }
}
