/*
 * Exposes the IManager queries as a lazily created singleton and wraps each result in a
 * LogicResult with no error set; each call uses the passed Manager or a new one, so nothing is
 * kept between calls.
 */
using OnlineSignerLocal.Core.Interfaces;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Inputs;
using OnlineSignerLocal.Model.Outputs;

namespace OnlineSignerLocal.Core.Logics
{
    public class Signer : ISigner
    {
        private static Signer _instance;

        private static readonly object _lockObject = new object();

        private Signer()
        {
        }

        /// <summary>
        /// The unlocked null check avoids locking after creation; the locked check stops two
        /// threads from each creating an instance.
        /// </summary>
        public static Signer Instance
        {
            get
            {
                if (_instance == null)
                    lock (_lockObject)
                    {
                        return _instance ?? (_instance = new Signer());
                    }

                return _instance;
            }
        }

        /// <summary>
        /// The input must not be null, since its serial number is read for the query.
        /// </summary>
        public LogicResult<SignFormatsOutput> GetSupportedFormats(SignFormatsInput input, IManager Manager = null)
        {
            return new LogicResult<SignFormatsOutput>()
            {
                Output = new SignFormatsOutput
                {
                    SignFormats = (Manager ?? new Manager()).GetSupportedFormats(input.SerialNumber)
                }
            };
        }

        /// <summary>
        /// An empty list is returned as a normal output when no certificate qualifies, not as an
        /// error.
        /// </summary>
        public LogicResult<ReadCertificatesFromStoreOutput> ReadCertificatesFromStore(IManager Manager = null)
        {
            return new LogicResult<ReadCertificatesFromStoreOutput>()
            {
                Output = new ReadCertificatesFromStoreOutput
                {
                    Certificates = (Manager ?? new Manager()).ReadCertificatesFromStore()
                }
            };
        }

        /// <summary>
        /// Names come from the SignFormats enum, ordered by value, not from configuration.
        /// </summary>
        public LogicResult<SignFormatsOutput> SignFormats(IManager Manager = null)
        {
            return new LogicResult<SignFormatsOutput>()
            {
                Output = new SignFormatsOutput()
                {
                    SignFormats = (Manager ?? new Manager()).SignFormats()
                }
            };
        }

        /// <summary>
        /// Lists the TsaClients enum names, including Default, which EdocSigner turns into an
        /// issuer-specific setting key.
        /// </summary>
        public LogicResult<TsaClientsOutput> TsaClients(IManager Manager = null)
        {
            return new LogicResult<TsaClientsOutput>()
            {
                Output = new TsaClientsOutput()
                {
                    TsaClients = (Manager ?? new Manager()).TsaClients()
                }
            };
        }
    }
}
