/*
 * Returns a list of file details as an Output subtype.
 */
using OnlineSignerLocal.Model.DTOs;
using System.Collections.Generic;

namespace OnlineSignerLocal.Model.Outputs
{
    public class FilesOutput : Output
    {
        public List<FileDetailDto> Files { get; set; }
    }
}
