/*
 * Serves container requests as a lazily created singleton. Sign looks up the signing and
 * authentication certificates from the signing serial number, resolves a timestamp URL from
 * configuration, and passes them to an IEdocManager. GetFiles and Verify pass the raw bytes
 * straight to the manager. Each call creates a new EdocManager unless one is passed, so by default
 * no container state carries over between calls.
 */
using System.Security.Cryptography.X509Certificates;
using OnlineSignerLocal.Common.Helpers;
using OnlineSignerLocal.Core.Interfaces;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;

namespace OnlineSignerLocal.Core.Logics
{
    public class EdocSigner : IEdocSigner
    {
        private static EdocSigner _instance;

        private static readonly object _lockObject = new object();

        private EdocSigner()
        {
        }

        /// <summary>
        /// The unlocked null test skips locking once the instance exists; the second test inside
        /// the lock stops two racing threads from each creating one.
        /// </summary>
        public static EdocSigner Instance
        {
            get
            {
                if (_instance == null)
                    lock (_lockObject)
                    {
                        return _instance ?? (_instance = new EdocSigner());
                    }

                return _instance;
            }
        }

        public LogicResult<SignOutput> Sign(EdocSignInput input, IEdocManager edocManager = null, ICertificateHelper certificateHelper = null, IConfigHelper configHelper = null)
        {
            edocManager = edocManager ?? new EdocManager();
            // Missing helpers fall back to the shared singletons, so tests can pass substitutes.
            certificateHelper = certificateHelper ?? CertificateHelper.Instance;

            // Null means no matching certificate pair; the request then ends with a BadRequest
            // CertNotFound result and nothing is signed.
            var certificatesDto = certificateHelper.ReadCertificatesBySignCertificate(input.SignCertificateSerialNumber);

            if (certificatesDto == null)
            {
                return new LogicResult<SignOutput>
                {
                    Error = new Common.Error
                    {
                        HttpStatusCode = Common.Enums.HttpStatusCodes.BadRequest,
                        StatusCode = Common.Enums.StatusCodes.CertNotFound,
                        Message = Common.Resources.Resource.CERTNOTFOUND
                    }
                };
            }

            string timestampUrl;

            // No provider name means no timestamp, which later selects the Basic level instead of Timestamped.
            if (input.TsaClientName == null)
            {
                timestampUrl = null;
            }
            else if (input.TsaClientName == Common.Enums.TsaClients.Default.ToString())
            {
                // For the Default provider the setting key is "Default", a space, then the
                // authentication certificate's issuer simple name, so each issuer can map to its
                // own URL; an issuer named "X CA" gives the key "Default X CA".
                timestampUrl = (configHelper ?? ConfigHelper.Instance).GetAppSetting(Common.Enums.Configurations.HostConfiguration.ToString(), Common.Enums.TsaClients.Default.ToString() + " " + certificatesDto.AuthCertificateFromStore.GetNameInfo(X509NameType.SimpleName, true));
            }
            else
            {
                // Any other provider name is used as the setting key itself.
                timestampUrl = (configHelper ?? ConfigHelper.Instance).GetAppSetting(Common.Enums.Configurations.HostConfiguration.ToString(), input.TsaClientName);
            }

            // Exceptions thrown by the manager, such as a failed add or sign status, propagate to
            // the caller instead of becoming a LogicResult error.
            var result = edocManager.Sign(input.Files, certificatesDto.SignCertificateFromStore, certificatesDto.AuthCertificateFromStore, timestampUrl);

            return new LogicResult<SignOutput>
            {
                Output = new SignOutput()
                {
                    EdocFile = new Model.DTOs.FileDetailDto()
                    {
                        Name = result.Name,
                        RawData = result.RawData
                    }
                }
            };
        }

        public LogicResult<FilesOutput> GetFiles(EdocFilesInput input, IEdocManager edocManager = null)
        {
            // A fresh manager per call means the bytes are opened into a new container each time.
            edocManager = edocManager ?? new EdocManager();

            return new LogicResult<FilesOutput>()
            {
                Output = new FilesOutput()
                {
                    Files = edocManager.GetFiles(input.RawData)
                }
            };
        }

        public LogicResult<EdocVerifyOutput> Verify(EdocVerifyInput input, IEdocManager edocManager = null)
        {
            // As in GetFiles, a new manager opens the bytes, so earlier requests leave no
            // container behind.
            edocManager = edocManager ?? new EdocManager();

            return new LogicResult<EdocVerifyOutput>()
            {
                Output = new EdocVerifyOutput()
                {
                    Result = edocManager.VerifyAll(input.RawData)
                }
            };
        }
    }
}
