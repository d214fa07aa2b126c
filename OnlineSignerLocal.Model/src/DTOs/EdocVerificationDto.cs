/*
 * Holds one verification outcome: the raw result, a localized result, the verification time as
 * text, and details with per-action entries.
 */
namespace OnlineSignerLocal.Model.DTOs
{
    #region

    #endregion

    public class EdocVerificationDto
    {
        #region Public properties

        public ResultDto Result { get; set; }

        public string VerificationTime { get; set; }

        public ResultLocalizedDto ResultLocalized { get; set; }

        public DetailsDto Details { get; set; }

        #endregion
    }
}
