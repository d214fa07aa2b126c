/*
 * Copies status, message and parameter from a ResultDto into a type without JSON attributes.
 */
namespace OnlineSignerLocal.Model.DTOs
{
    #region

    #endregion

    public class ResultMappedDto
    {
        #region Public properties

        public string Status { get; set; }

        public string Message { get; set; }

        public string Parameter { get; set; }

        #endregion

        #region

        public static implicit operator ResultMappedDto(ResultDto result)
        {
            // The source is read without a null check, so converting a null ResultDto throws
            // NullReferenceException.
            return new ResultMappedDto {Message = result.Message, Parameter = result.Parameter, Status = result.Status};
        }

        #endregion
    }
}
