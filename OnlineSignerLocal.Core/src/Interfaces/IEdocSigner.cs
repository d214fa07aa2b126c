/*
 * Wraps container operations as LogicResult outputs; the optional manager and helper parameters
 * replace defaults when passed, and Sign resolves certificates and the timestamp URL before
 * calling the manager.
 */
using OnlineSignerLocal.Common.Helpers;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;

namespace OnlineSignerLocal.Core.Interfaces
{
    public interface IEdocSigner
    {
        LogicResult<SignOutput> Sign(EdocSignInput input, IEdocManager edocManager = null, ICertificateHelper certificateHelper = null, IConfigHelper configHelper = null);

        LogicResult<FilesOutput> GetFiles(EdocFilesInput input, IEdocManager edocManager = null);

        LogicResult<EdocVerifyOutput> Verify(EdocVerifyInput input, IEdocManager edocManager = null);
    }
}
