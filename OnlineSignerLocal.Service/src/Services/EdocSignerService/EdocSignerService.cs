/*
 * Wraps the core e-document signer so each call returns a LogicResult instead of throwing: any
 * exception is logged and reported as a 500 with StatusCodes.Status0105 and the unknown-error
 * message. Signing shares SignerService's IsInProcess flag with that service's certificate read,
 * so a sign request that arrives while either is running is refused with a 400 and Status0401.
 * GetFiles and Verify skip that check and take no lock. The class is a lazily created singleton
 * reached through Instance.
 */
using log4net;
using OnlineSignerLocal.Core.Logics;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;
using OnlineSignerLocal.Common.Resources;
using OnlineSignerLocal.Service.Interfaces.EdocSigner;
using OnlineSignerLocal.Service.Services.Signer;
using System;
using Error = OnlineSignerLocal.Common.Error;
using OnlineSignerLocal.Core.Interfaces;

namespace OnlineSignerLocal.Service.Services.EdocSignerService
{
    public class EdocSignerService : IEdocSignerService
    {
        /// <summary>
        /// Created on the first read of Instance and reused for the life of the process.
        /// </summary>
        private static EdocSignerService _instance;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(EdocSignerService));
        /// <summary>
        /// Guards both the one-time creation in Instance and the body of Sign, so only one Sign
        /// call at a time runs past the busy check.
        /// </summary>
        private static readonly object _lockObject = new object();

        private EdocSignerService() { }
        public static EdocSignerService Instance
        {
            get
            {
                // Once the instance exists this returns it without locking; the null-coalescing
                // assignment inside the lock repeats the check, so two threads that both see null
                // here still create only one instance.
                if (_instance != null)
                    return _instance;
                lock (_lockObject)
                {
                    return _instance ??
                        (_instance = new EdocSignerService());
                }
            }
        }

        public LogicResult<SignOutput> Sign(EdocSignInput input, IEdocSigner edocSigner = null)
        {
            try
            {
                // The flag is read from SignerService, so a running certificate read there, or
                // another Sign here, makes this call return the in-progress error without reaching
                // the signer.
                if (SignerService.Instance.IsInProcess)
                {
                    return new LogicResult<SignOutput>
                    {
                        Error = new Error
                        {
                            HttpStatusCode = Common.Enums.HttpStatusCodes.Status400,
                            StatusCode = Common.Enums.StatusCodes.Status0401,
                            Message = Resource.ISINPROGRESS
                        }
                    };
                }

                lock (_lockObject)
                {
                    SignerService.Instance.IsInProcess = true;
                    // A null edocSigner falls back to the core EdocSigner singleton. The flag is
                    // cleared here only when Sign returns normally; if Sign throws, the catch
                    // clears it.
                    LogicResult<SignOutput> result =  (edocSigner ?? global::OnlineSignerLocal.Core.Logics.EdocSigner.Instance).Sign(input);
                    SignerService.Instance.IsInProcess = false;
                    return result;
                }
            }
            catch (Exception e)
            {
                // Without this reset the flag would stay true after a failure, and every later
                // Sign and certificate read would be refused with the in-progress error.
                SignerService.Instance.IsInProcess = false;
                Logger.Error(e);
                return new LogicResult<SignOutput>
                {
                    Error = new Error
                    {
                        HttpStatusCode = Common.Enums.HttpStatusCodes.Status500,
                        StatusCode = Common.Enums.StatusCodes.Status0105,
                        Message = Resource.UNKNOWNERROR
                    }
                };

            }
        }

        public LogicResult<FilesOutput> GetFiles(EdocFilesInput input, IEdocSigner edocSigner = null)
        {
            try
            {
                // Not gated by IsInProcess, so files can be listed while a signature is in
                // progress.
                return (edocSigner ?? global::OnlineSignerLocal.Core.Logics.EdocSigner.Instance).GetFiles(input);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new LogicResult<FilesOutput>
                {
                    Error = new Error
                    {
                        HttpStatusCode = Common.Enums.HttpStatusCodes.Status500,
                        StatusCode = Common.Enums.StatusCodes.Status0105,
                        Message = Resource.UNKNOWNERROR
                    }
                };
            }
        }

        public LogicResult<EdocVerifyOutput> Verify(EdocVerifyInput input, IEdocSigner edocSigner = null)
        {
            try
            {
                // Like GetFiles, verification runs without the busy flag or the lock.
                return (edocSigner ?? global::OnlineSignerLocal.Core.Logics.EdocSigner.Instance).Verify(input);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new LogicResult<EdocVerifyOutput>
                {
                    Error = new Error
                    {
                        HttpStatusCode = Common.Enums.HttpStatusCodes.Status500,
                        StatusCode = Common.Enums.StatusCodes.Status0105,
                        Message = Resource.UNKNOWNERROR
                    }
                };
            }
        }
    }
}
