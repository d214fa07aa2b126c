/*
 * Returns a mapped edoc verification result as an Output subtype.
 */
using OnlineSignerLocal.Model.DTOs;

namespace OnlineSignerLocal.Model.Outputs
{
    public class EdocVerifyOutput : Output
    {
        public EdocVerificationMappedDto Result { get; set; }
    }
}
