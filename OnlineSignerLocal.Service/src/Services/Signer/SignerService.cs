/*
 * Wraps the core signer so each call returns a LogicResult: exceptions are logged and reported as
 * a 500 with StatusCodes.Status0105 and the unknown-error message. It also owns the IsInProcess
 * flag, which EdocSignerService reads and sets, so reading certificates from the store and signing
 * an e-document refuse to start while either is running. Here only ReadCertificatesFromStore
 * checks and sets that flag; the format and TSA calls pass straight through. Instance hands out
 * one lazily created object.
 */
using log4net;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;
using OnlineSignerLocal.Common.Resources;
using OnlineSignerLocal.Core.Logics;
using System;
using Error = OnlineSignerLocal.Common.Error;
using OnlineSignerLocal.Service.Interfaces.ISignerServices;
using OnlineSignerLocal.Core.Interfaces;
using OnlineSignerLocal.Common.Enums;

namespace OnlineSignerLocal.Service.Services.Signer
{
    public class SignerService : ISignerService
    {
        /// <summary>
        /// Created under _lockObject on the first access to Instance.
        /// </summary>
        private static SignerService _instance;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SignerService));
        /// <summary>
        /// Used for singleton creation and to run one ReadCertificatesFromStore at a time;
        /// EdocSignerService.Sign locks its own object, not this one.
        /// </summary>
        private static readonly object _lockObject = new object();

        /// <summary>
        /// Busy flag shared with EdocSignerService.Sign. It is true from just before a guarded
        /// operation calls its signer until that call returns or throws, and the public setter is
        /// what lets the other service raise and clear it.
        /// </summary>
        public bool IsInProcess { get; set; }

        private SignerService()
        {
            IsInProcess = false;
        }

        public static SignerService Instance
        {
            get
            {
                // This path skips the lock once the instance exists; the check inside the lock
                // keeps racing first callers from creating two instances.
                if (_instance != null)
                    return _instance;
                lock (_lockObject)
                {
                    return _instance ??
                        (_instance = new SignerService());
                }
            }
        }

        public LogicResult<SignFormatsOutput> GetSupportedFormats(SignFormatsInput input, ISigner signer = null)
        {
            try
            {
                // A null signer selects the core Signer singleton, and the input is passed through
                // unchanged.
                return (signer ?? global::OnlineSignerLocal.Core.Logics.Signer.Instance).GetSupportedFormats(input);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new LogicResult<SignFormatsOutput>
                {
                    Error = new Error
                    {
                        HttpStatusCode = HttpStatusCodes.Status500,
                        StatusCode = Common.Enums.StatusCodes.Status0105,
                        Message = Resource.UNKNOWNERROR
                    }
                };

            }
        }

        public LogicResult<ReadCertificatesFromStoreOutput> ReadCertificatesFromStore(ISigner signer = null)
        {
            try
            {
                // While a sign or another certificate read holds the flag, the call returns a 400
                // with Status0401 at once instead of waiting on the lock.
                if (IsInProcess)
                {
                    return new LogicResult<ReadCertificatesFromStoreOutput>
                    {
                        Error = new Error
                        {
                            HttpStatusCode = HttpStatusCodes.Status400,
                            StatusCode = Common.Enums.StatusCodes.Status0401,
                            Message = Resource.ISINPROGRESS
                        }
                    };
                }
                lock (_lockObject)
                {
                    // Raised before the signer is called so that a concurrent
                    // EdocSignerService.Sign sees the store as busy; it is reset only after the
                    // call returns.
                    IsInProcess = true;
                    LogicResult<ReadCertificatesFromStoreOutput> result =
                        (signer ?? global::OnlineSignerLocal.Core.Logics.Signer.Instance).ReadCertificatesFromStore();
                    IsInProcess = false;
                    return result;
                }
            }
            catch (Exception e)
            {
                // If the signer throws, the flag is still set; clearing it here keeps later
                // certificate reads and signing from being refused indefinitely.
                IsInProcess = false;
                Logger.Error(e);
                return new LogicResult<ReadCertificatesFromStoreOutput>
                {
                    Error = new Error
                    {
                        HttpStatusCode = HttpStatusCodes.Status500,
                        StatusCode = Common.Enums.StatusCodes.Status0105,
                        Message = Resource.UNKNOWNERROR
                    }
                };

            }
        }

        public LogicResult<SignFormatsOutput> SignFormats(ISigner signer = null)
        {
            try
            {
                // Unlike GetSupportedFormats this takes no input, and, like TsaClients, it is not
                // gated by the busy flag.
                return (signer ?? global::OnlineSignerLocal.Core.Logics.Signer.Instance).SignFormats();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new LogicResult<SignFormatsOutput>
                {
                    Error = new Error
                    {
                        HttpStatusCode = HttpStatusCodes.Status500,
                        StatusCode = Common.Enums.StatusCodes.Status0105,
                        Message = Resource.UNKNOWNERROR
                    }
                };
            }
        }

        public LogicResult<TsaClientsOutput> TsaClients(ISigner signer = null)
        {
            try
            {
                return (signer ?? global::OnlineSignerLocal.Core.Logics.Signer.Instance).TsaClients();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new LogicResult<TsaClientsOutput>
                {
                    Error = new Error
                    {
                        HttpStatusCode = HttpStatusCodes.Status500,
                        StatusCode = Common.Enums.StatusCodes.Status0105,
                        Message = Resource.UNKNOWNERROR
                    }
                };
            }
        }
    }
}
