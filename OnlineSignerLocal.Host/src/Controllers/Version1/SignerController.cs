/*
 * Exposes the signing endpoints under the "signer" route prefix. Each of the four POST actions
 * compares the request's SignFormat text with the Edoc enum name. On a match, it copies the needed
 * fields into an Edoc-specific input, calls the Edoc service singleton and passes its LogicResult
 * to the inherited Result method. Any other format gets a failure result with a BadRequest status
 * and the SIGNFORMATSCASEERROR message. The GET actions skip the format check and delegate
 * straight to the ISignerService held in the controller's one field.
 */
using System.Web.Http;
using OnlineSignerLocal.Host.Routing;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;
using OnlineSignerLocal.Service.Services.EdocSignerService;
using OnlineSignerLocal.Service.Services.Signer;
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Service.Interfaces.ISignerServices;
using OnlineSignerLocal.Common;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Common.Resources;

namespace OnlineSignerLocal.Host.Controllers.Version1
{
    /// <summary>
    /// کنترلر های مربوط به امضا
    /// </summary>
    [ApiVersion1RoutePrefix("signer")]
    public class SignerController : BaseVersion1Controller
    {
        /// <summary>
        /// Assigned once in the constructor and used only by the GET actions; the POST actions call
        /// EdocSignerService.Instance directly instead.
        /// </summary>
        private readonly ISignerService _signerService;

        /// <summary>
        /// Having no parameters lets Web API's default activator create the controller per request
        /// without a dependency resolver.
        /// </summary>
        public SignerController()
        {
            _signerService = SignerService.Instance;
        }

        /// <summary>
        /// سرویس ساخت امضای پایه فرمت ادوکس
        /// </summary>
        /// <param name="input">ورودی ها</param>
        /// <returns></returns>
        [Route("basesign")]
        [HttpPost]
        public IHttpActionResult BaseSign(BaseSignInput input)
        {
            // The string == comparison is ordinal and case-sensitive against the enum member's
            // name, so "Edoc" matches but "edoc" falls through to the error branch.
            if (input.SignFormat == OnlineSignerLocal.Common.Enums.SignFormats.Edoc.ToString())
            {
                // TsaClientName is not set here, which is the only difference from the input
                // FullSign builds.
                var edocInput = new EdocSignInput { SignCertificateSerialNumber = input.SignCertificateSerialNumber, Files = input.Files };
                // The same Sign method serves BaseSign and FullSign, so which signature is
                // produced depends on the fields present in the input, not on the endpoint called.
                LogicResult<SignOutput> edocOutput = EdocSignerService.Instance.Sign(edocInput);
                return Result(edocOutput);
            }
            else
            {
                // The error is wrapped as LogicResult<Output> rather than the success type because
                // it carries only an Error; Failure plus BadRequest makes an unsupported format a
                // client error.
                return Result(new LogicResult<Output>
                {
                    Error = new Error
                    {
                        StatusCode = StatusCodes.Failure,
                        HttpStatusCode = HttpStatusCodes.BadRequest,
                        Message = Resource.SIGNFORMATSCASEERROR                       
                    }
                });
            }
        }

        /// <summary>
        /// سرویس ساخت امضای کامل فرمت ادوکس
        /// </summary>
        /// <param name="input">ورودی ها</param>
        /// <returns></returns>
        [Route("fullsign")]
        [HttpPost]
        public IHttpActionResult FullSign(FullSignInput input)
        {
            if (input.SignFormat == OnlineSignerLocal.Common.Enums.SignFormats.Edoc.ToString())
            {
                // Same mapping as BaseSign plus TsaClientName, which names the time-stamp service
                // the Sign call is given.
                var edocInput = new EdocSignInput { SignCertificateSerialNumber = input.SignCertificateSerialNumber, Files = input.Files, TsaClientName = input.TsaClientName };
                LogicResult<SignOutput> edocOutput = EdocSignerService.Instance.Sign(edocInput);
                return Result(edocOutput);
            }
            else
            {
                return Result(new LogicResult<Output>
                {
                    Error = new Error
                    {
                        StatusCode = StatusCodes.Failure,
                        HttpStatusCode = HttpStatusCodes.BadRequest,
                        Message = Resource.SIGNFORMATSCASEERROR
                    }
                });
            }
        }

        /// <summary>
        /// سرویس بازگردان فایل های ترکیبی فرمت ادوکس
        /// </summary>
        /// <param name="input">ورودی ها</param>
        /// <returns></returns>
        [Route("verify")]
        [HttpPost]
        public IHttpActionResult Verify(VerifyInput input)
        {
            if (input.SignFormat == OnlineSignerLocal.Common.Enums.SignFormats.Edoc.ToString())
            {
                // Only RawData is forwarded; SignFormat serves solely to choose this branch.
                var edocInput = new EdocVerifyInput { RawData = input.RawData };
                LogicResult<EdocVerifyOutput> edocOutput = EdocSignerService.Instance.Verify(edocInput);
                return Result(edocOutput);
            }
            else
            {
                return Result(new LogicResult<Output>
                {
                    Error = new Error
                    {
                        StatusCode = StatusCodes.Failure,
                        HttpStatusCode = HttpStatusCodes.BadRequest,
                        Message = Resource.SIGNFORMATSCASEERROR
                    }
                });
            }
        }

        /// <summary>
        /// سرویس بازگردان چند فایل فرمت ادوکس
        /// </summary>
        /// <param name="input">ورودی ها</param>
        /// <returns></returns>
        [Route("getfiles")]
        [HttpPost]
        public IHttpActionResult GetFiles(FilesInput input)
        {
            if (input.SignFormat == OnlineSignerLocal.Common.Enums.SignFormats.Edoc.ToString())
            {
                // As in Verify, RawData alone reaches the service, here to get the files back from
                // the Edoc data.
                var edocInput = new EdocFilesInput { RawData = input.RawData };
                LogicResult<FilesOutput> edocOutput = EdocSignerService.Instance.GetFiles(edocInput);
                return Result(edocOutput);
            }
            else
            {
                return Result(new LogicResult<Output>
                {
                    Error = new Error
                    {
                        StatusCode = StatusCodes.Failure,
                        HttpStatusCode = HttpStatusCodes.BadRequest,
                        Message = Resource.SIGNFORMATSCASEERROR
                    }
                });
            }
        }

        /// <summary>
        /// سرویس دریافت فرمت های امضای پشتیبانی شده
        /// </summary>
        /// <param name="serialNumber">شماره سریال گواهینامه</param>
        /// <returns></returns>
        [Route("getsupportedformats")]
        [HttpGet]
        public IHttpActionResult GetSupportedFormats(string serialNumber)
        {
            // The serial number comes from the query string; an empty one is answered by
            // ValidationFilter before this runs, any other is passed on unchecked.
            var input = new SignFormatsInput { SerialNumber = serialNumber };

            // The service decides which formats the certificate with this serial number supports;
            // its LogicResult, success or error, is returned unchanged through Result.
            LogicResult<SignFormatsOutput> output = _signerService.GetSupportedFormats(input);

            return Result(output);
        }

        /// <summary>
        /// سرویس بازخوانی گواهینامه های موجود
        /// </summary>
        /// <returns></returns>
        [Route("readcertificatesfromstore")]
        [HttpGet]
        public IHttpActionResult ReadCertificatesFromStore()
        {
            // Needs no input; the listing of certificates from the store is done entirely by the
            // service.
            LogicResult<ReadCertificatesFromStoreOutput> output = _signerService.ReadCertificatesFromStore();

            return Result(output);
        }

        /// <summary>
        /// سرویس فرمت های امضا
        /// </summary>
        /// <returns></returns>
        [Route("signformats")]
        [HttpGet]
        public IHttpActionResult SignFormats()
        {
            // Unlike GetSupportedFormats, no certificate is involved, yet the result has the same
            // SignFormatsOutput type.
            LogicResult<SignFormatsOutput> output = _signerService.SignFormats();

            return Result(output);
        }

        /// <summary>
        /// سرویس سرویس های گواهی تاریخ
        /// </summary>
        /// <returns></returns>
        [Route("tsaclients")]
        [HttpGet]
        public IHttpActionResult TsaClients()
        {
            // The names returned here are the values a caller can send as TsaClientName to the
            // fullsign endpoint.
            LogicResult<TsaClientsOutput> output = _signerService.TsaClients();

            return Result(output);
        }
    }
}
