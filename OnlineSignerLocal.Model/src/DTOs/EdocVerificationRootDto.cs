/*
 * Wraps a single verification one level down, under an EdocVerification property.
 */
namespace OnlineSignerLocal.Model.DTOs
{
    #region

    #endregion

    public class EdocVerificationRootDto
    {
        #region Public properties

        public EdocVerificationDto EdocVerification { get; set; }

        #endregion
    }
}
