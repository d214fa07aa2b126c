/*
 * Pairs a file name with its byte content; ParsedEdocDto lists these as original files.
 */
namespace OnlineSignerLocal.Model.DTOs
{
    #region

    #endregion

    public class FileDetailDto
    {
        #region Public properties

        public string Name { get; set; }

        public byte[] RawData { get; set; }

        #endregion
    }
}
