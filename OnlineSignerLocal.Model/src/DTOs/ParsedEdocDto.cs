/*
 * Combines the mapped verification result with the original files, each given as a name and raw
 * bytes.
 */
using System.Collections.Generic;

namespace OnlineSignerLocal.Model.DTOs
{

    #region

    #endregion

    public class ParsedEdocDto
    {
        #region Properties

        public EdocVerificationMappedDto EdocVerification { get; set; }

        public List<FileDetailDto> OriginalFiles { get; set; }

        #endregion
    }
}
