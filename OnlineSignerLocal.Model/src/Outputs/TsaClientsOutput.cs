/*
 * Returns a list of TSA client names as an Output subtype.
 */
using System.Collections.Generic;

namespace OnlineSignerLocal.Model.Outputs
{
    public class TsaClientsOutput : Output
    {
        public List<string> TsaClients { get; set; }
    }
}
