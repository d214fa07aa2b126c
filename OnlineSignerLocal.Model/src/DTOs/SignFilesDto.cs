/*
 * Carries one file as a name and raw bytes, the same shape as FileDetailDto.
 */
namespace OnlineSignerLocal.Model.DTOs
{
    #region

    #endregion

    public class SignFilesDto
    {
        #region Public properties

        public string Name { get; set; }

        public byte[] RawData { get; set; }

        #endregion
    }
}
