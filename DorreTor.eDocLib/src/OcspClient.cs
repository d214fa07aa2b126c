/*
 * Checks a certificate's revocation status over OCSP. GetUrls reads the responder addresses from
 * the certificate's Authority Information Access extension. Request builds a request for the
 * certificate's serial under its issuer and posts it through TimeStampClient.Post. Check validates
 * the response against the same issuer, returning null for good and a short reason otherwise, so
 * callers branch on null.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// OCSP: the responder URLs a certificate names, a request for its status and a check of the answer.
    /// </summary>
    internal static class OcspClient
    {
        internal static IList<string> GetUrls(X509Certificate2 cert)
        {
            var urls = new List<string>();
            // A certificate without the extension yields an empty list.
            var extension = cert.Extensions[X509Extensions.AuthorityInfoAccess.Id];
            if (extension != null)
            {
                foreach (var description in AuthorityInformationAccess.GetInstance(Asn1Object.FromByteArray(extension.RawData)).GetAccessDescriptions())
                {
                    // Only OCSP access descriptions given as a URI are kept; CA-issuer entries and
                    // other name forms are skipped.
                    if (description.AccessMethod.Equals(AccessDescription.IdADOcsp) && description.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
                    {
                        urls.Add(DerIA5String.GetInstance(description.AccessLocation.Name).GetString());
                    }
                }
            }
            return urls;
        }

        /// <summary>
        /// The DER OCSPResponse of the responder at the URL for this certificate.
        /// </summary>
        internal static byte[] Request(X509Certificate2 cert, X509Certificate2 issuer, string url, TimeSpan timeout)
        {
            var generator = new OcspReqGenerator();
            // The ID holds SHA-1 hashes of the issuer's name and public key plus the certificate's
            // serial, so the issuer certificate must be the one that signed the certificate.
            generator.AddRequest(new CertificateID(CertificateID.HashSha1, DotNetUtilities.FromX509Certificate(issuer), DotNetUtilities.FromX509Certificate(cert).SerialNumber));
            return TimeStampClient.Post(url, "application/ocsp-request", generator.Generate().GetEncoded(), null, timeout);
        }

        /// <summary>
        /// Null when the response is successful, signed by the issuer (or a responder it certified) and
        /// says good for this certificate; else a short reason.
        /// </summary>
        internal static string Check(byte[] response, X509Certificate2 cert, X509Certificate2 issuer)
        {
            try
            {
                // The whole check runs in the try, so a malformed or unexpected response gives a
                // "malformed:" reason rather than an exception.
                var ocsp = new OcspResp(response);
                if (ocsp.Status != OcspRespStatus.Successful)
                {
                    return "status " + ocsp.Status;
                }
                var basic = (BasicOcspResp)ocsp.GetResponseObject();
                var bcIssuer = DotNetUtilities.FromX509Certificate(issuer);
                // Accepted either when the issuer's own key verifies the response, or when some
                // embedded certificate does after IsResponder has confirmed it.
                var signed = basic.Verify(bcIssuer.GetPublicKey());
                foreach (var responder in basic.GetCerts())
                {
                    signed |= IsResponder(responder, bcIssuer) && basic.Verify(responder.GetPublicKey());
                }
                if (!signed)
                {
                    return "bad signature";
                }
                var serial = DotNetUtilities.FromX509Certificate(cert).SerialNumber;
                foreach (var single in basic.Responses)
                {
                    var id = single.GetCertID();
                    // The ID is rebuilt with the hash algorithm the response uses, so a responder
                    // answering with a hash other than SHA-1 still matches the right issuer.
                    if (id.SerialNumber.Equals(serial) && new CertificateID(id.HashAlgOid, bcIssuer, serial).Equals(id))
                    {
                        var status = single.GetCertStatus();
                        // Any status that is neither good nor revoked is reported as unknown.
                        return status == CertificateStatus.Good ? null : status is RevokedStatus ? "revoked" : "unknown";
                    }
                }
                // A response that is validly signed but does not list this certificate is not
                // accepted as good.
                return "not in response";
            }
            catch (Exception e)
            {
                return "malformed: " + e.Message;
            }
        }

        private static bool IsResponder(BcCertificate responder, BcCertificate issuer)
        {
            try
            {
                // Throws when the issuer did not sign the responder certificate; the catch turns
                // that into false.
                responder.Verify(issuer.GetPublicKey());
                // A certificate without an extended key usage extension is not accepted as a
                // responder.
                return responder.GetExtendedKeyUsage()?.Contains(KeyPurposeID.IdKPOcspSigning.Id) == true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
