/*
 * Returns a list of format names as an Output subtype.
 */
using System.Collections.Generic;

namespace OnlineSignerLocal.Model.Outputs
{
    public class SignFormatsOutput : Output
    {
        public List<string> SignFormats { get; set; }
    }
}
