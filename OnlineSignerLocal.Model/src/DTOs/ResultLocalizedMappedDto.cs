/*
 * Copies status and message from a ResultLocalizedDto into a type without JSON attributes.
 */
namespace OnlineSignerLocal.Model.DTOs
{
    #region

    #endregion

    public class ResultLocalizedMappedDto
    {
        #region Public properties

        public string Status { get; set; }

        public string Message { get; set; }

        #endregion

        #region

        public static implicit operator ResultLocalizedMappedDto(ResultLocalizedDto resultLocalized)
        {
            // The source is read without a null check, so converting a null ResultLocalizedDto
            // throws NullReferenceException.
            return new ResultLocalizedMappedDto {Message = resultLocalized.Message, Status = resultLocalized.Status};
        }

        #endregion
    }
}
