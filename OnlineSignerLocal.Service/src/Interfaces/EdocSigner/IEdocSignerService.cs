/*
 * Declares the e-document operations the service layer offers: signing, listing files and
 * verifying. Each returns a LogicResult and takes an optional IEdocSigner that replaces the
 * default implementation when supplied.
 */
using OnlineSignerLocal.Core.Interfaces;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;

namespace OnlineSignerLocal.Service.Interfaces.EdocSigner
{
    public interface IEdocSignerService
    {
        LogicResult<SignOutput> Sign(EdocSignInput input, IEdocSigner edocSigner = null);

        LogicResult<FilesOutput> GetFiles(EdocFilesInput input, IEdocSigner edocSigner = null);

        LogicResult<EdocVerifyOutput> Verify(EdocVerifyInput input, IEdocSigner edocSigner = null);
    }
}
