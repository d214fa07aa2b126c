/*
 * Declares service-layer calls for supported and available signing formats, TSA clients and
 * certificates from the store. Each takes an optional ISigner that, when supplied, is used instead
 * of the default signer.
 */
using OnlineSignerLocal.Core.Interfaces;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;

namespace OnlineSignerLocal.Service.Interfaces.ISignerServices
{
    public interface ISignerService
    {
        LogicResult<SignFormatsOutput> GetSupportedFormats(SignFormatsInput input, ISigner signer = null);

        LogicResult<SignFormatsOutput> SignFormats(ISigner signer = null);

        LogicResult<TsaClientsOutput> TsaClients(ISigner signer = null);

        LogicResult<ReadCertificatesFromStoreOutput> ReadCertificatesFromStore(ISigner signer = null);
    }
}
