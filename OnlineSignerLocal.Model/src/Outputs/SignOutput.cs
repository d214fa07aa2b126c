/*
 * Returns one file detail, held in EdocFile, as an Output subtype.
 */
using OnlineSignerLocal.Model.DTOs;

namespace OnlineSignerLocal.Model.Outputs
{
    public class SignOutput : Output
    {
        public FileDetailDto EdocFile { get; set; }
    }
}
