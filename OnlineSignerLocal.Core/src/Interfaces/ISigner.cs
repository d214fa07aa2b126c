/*
 * Wraps each IManager query in a LogicResult, using a passed Manager or else a new default one.
 */
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;

namespace OnlineSignerLocal.Core.Interfaces
{
    public interface ISigner
    {
        /// <summary>
        /// The input's serial number selects the certificate whose root key identifier decides the
        /// formats.
        /// </summary>
        LogicResult<SignFormatsOutput> GetSupportedFormats(SignFormatsInput input, IManager Manager = null);

        LogicResult<ReadCertificatesFromStoreOutput> ReadCertificatesFromStore(IManager Manager = null);

        LogicResult<SignFormatsOutput> SignFormats(IManager Manager = null);

        LogicResult<TsaClientsOutput> TsaClients(IManager Manager = null);
    }
}
