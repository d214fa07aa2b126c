/*
 * Checks the stored signatures against the document's current parts. VerifyAll runs
 * VerifySignature for each signature between CheckStarted and CheckCompleted, stores each result
 * on that signature and keeps the most severe result as the document's report. VerifySignature
 * reparses the saved XML and runs six steps through RunStep without stopping on failure: signature
 * value, manifest digests, certificate, chain, OCSP and time stamp. CheckCertificate, CheckChain
 * and CheckOcsp are shared with signing. Signing passes signing true and the current time, while
 * verification checks the chain at the time-stamp time when a stamp exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace DorreTor.eDocLib
{
    public partial class EDocument
    {
        /// <summary>
        /// The result of the last VerifyAll; null until then.
        /// </summary>
        public ActionResult VerificationReport { get; private set; }

        /// <summary>
        /// Verifies every signature: each gets its VerificationReport, the document's report has
        /// the worst status.
        /// </summary>
        public VerificationResultEDoc VerifyAll()
        {
            // ToList copies the signatures, so the result keeps the list as it was at this call.
            VerificationResultEDoc result = new VerificationResultEDoc(m_Signatures.ToList());
            // A run cut short leaves the document's report Unknown.
            VerificationReport = new ActionResult(ActionStatus.Unknown, EDocMessages.VerificationFailed);
            // With no signatures, the report is Unknown with NoSignatures and the loop does
            // nothing.
            if (m_Signatures.Count == 0)
            {
                result.Status = ActionStatus.Unknown;
                result.Message = EDocMessages.NoSignatures;
            }
            foreach (SignatureSection sig in m_Signatures)
            {
                ActionStep step = new ActionStep(EDocActions.SignatureVerification);
                CheckStarted?.Invoke(this, new EDocEventArgs(step));
                sig.VerificationReport = VerifySignature(sig);
                step.Result = sig.VerificationReport;
                result.Details.Add(step);
                CheckCompleted?.Invoke(this, new EDocEventArgs(step));
                // Only a strictly worse status replaces the message, so among equally severe
                // signatures the first one's message stays. For example, Warning, Fail, Fail
                // reports the first Fail.
                if (ActionResult.Severity(step.Status) > ActionResult.Severity(result.Status))
                {
                    result.Status = step.Status;
                    result.Message = step.Result.Message;
                    result.Args = step.Result.Args;
                }
            }
            VerificationReport = result;
            return result;
        }

        private ActionResult VerifySignature(SignatureSection sig)
        {
            // Every step runs regardless of earlier failures, so Details lists the outcome of each
            // check.
            List<ActionStep> steps = new List<ActionStep>();
            XmlDocument doc = LoadXml(sig.Xml);
            XmlNamespaceManager ns = Namespaces(doc);
            X509Certificate2 cert = sig.SigningCertificate;
            X509Certificate2 issuer = null;
            // The signature value and any embedded token and OCSP response are read up front. The
            // last step checks the token against the value.
            byte[] value = Convert.FromBase64String(doc.SelectSingleNode("/ds:Signature/ds:SignatureValue", ns).InnerText);
            byte[] token = Encapsulated(doc, "EncapsulatedTimeStamp");
            byte[] ocsp = Encapsulated(doc, "EncapsulatedOCSPValue");

            RunStep(steps, EDocActions.SignatureValueChecking, EDocMessages.SignatureValueInvalid, () =>
            {
                EDocSignedXml signedXml = new EDocSignedXml(doc);
                signedXml.LoadXml(doc.DocumentElement);
                // SignedInfo must reference exactly the manifest Object and the SignedProperties,
                // in that order. Any other or extra reference fails, even when the value itself
                // checks out.
                bool covered = signedXml.SignedInfo.References.Cast<Reference>().Select(r => r.Uri)
                    .SequenceEqual(new[] { "#" + sig.Id + "-Object", "#" + sig.Id + "-SignedProperties" });
                // With verifySignatureOnly true, CheckSignature checks only the value against the
                // certificate's key. The certificate itself is judged in later steps.
                return covered && signedXml.CheckSignature(cert, true)
                    ? ActionResult.Ok()
                    : ActionResult.Failed(EDocMessages.SignatureValueInvalid, sig.Id);
            });
            RunStep(steps, EDocActions.DocumentDigestChecking, EDocMessages.DigestMismatch, () =>
            {
                Dictionary<string, string> signedDigests = new Dictionary<string, string>();
                // Maps each manifest URI to its signed Base64 digest. For a duplicate URI, the
                // last one is kept.
                foreach (XmlElement reference in doc.SelectNodes("/ds:Signature/ds:Object[@Id='" + sig.Id + "-Object']/ds:Manifest/ds:Reference", ns))
                    signedDigests[reference.GetAttribute("URI")] = reference["DigestValue", SignedXml.XmlDsigNamespaceUrl].InnerText;
                SortedDictionary<string, byte[]> digests = PartDigests();
                // Every current part must be listed with an equal digest. For example, a file
                // added after signing fails with PartNotSigned, and an edited file fails with
                // DigestMismatch.
                foreach (KeyValuePair<string, byte[]> part in digests)
                {
                    string signedDigest;
                    if (!signedDigests.TryGetValue(part.Key, out signedDigest))
                        return ActionResult.Failed(EDocMessages.PartNotSigned, part.Key);
                    if (signedDigest != Convert.ToBase64String(part.Value))
                        return ActionResult.Failed(EDocMessages.DigestMismatch, part.Key);
                }
                // A signed part that no longer exists also fails with DigestMismatch, naming that
                // part.
                string missing = signedDigests.Keys.FirstOrDefault(k => !digests.ContainsKey(k));
                return missing == null ? ActionResult.Ok() : ActionResult.Failed(EDocMessages.DigestMismatch, missing);
            });
            RunStep(steps, EDocActions.CertificateChecking, EDocMessages.CertValidationError, () =>
            {
                // The KeyInfo certificate must match the SHA-256 digest in the signed properties,
                // which the signature value covers.
                string certDigest = doc.SelectSingleNode("//xades:SigningCertificate/xades:Cert/xades:CertDigest/ds:DigestValue", ns).InnerText;
                using (SHA256 sha = SHA256.Create())
                {
                    if (certDigest != Convert.ToBase64String(sha.ComputeHash(cert.RawData)))
                        return ActionResult.Failed(EDocMessages.CertValidationError, cert.Subject);
                }
                // Passing false skips the validity period and the private-key check; the chain
                // step handles time.
                return CheckCertificate(cert, false);
            });
            // With a time stamp, the chain is judged at its generation time, so a certificate that
            // expired after signing still passes. Without one, it is judged at the current time.
            DateTime time = sig.TimeStamp != null ? sig.TimeStamp.Time.ToLocalTime() : DateTime.Now;
            RunStep(steps, EDocActions.CertificateChainChecking, EDocMessages.CertChainFail,
                () => CheckChain(cert, time, out issuer));
            // The embedded OCSP response is used if there is one; otherwise the responder is
            // queried, and the fetched answer is not stored in the signature.
            RunStep(steps, EDocActions.CertificateOnlineCheckByOCSP, EDocMessages.OCSPError,
                () => CheckOcsp(cert, issuer, ref ocsp));
            RunStep(steps, EDocActions.SignatureTimeValueChecking, EDocMessages.TimeStampDataVerificationError, () =>
            {
                // A missing time stamp is still a Success, with TimeStampNotFound as its message.
                if (token == null)
                    return new ActionResult(ActionStatus.Success, EDocMessages.TimeStampNotFound);
                // TimeStampClient.Verify checks the token against the signature value. If it
                // throws, RunStep turns the error into a Fail with TimeStampDataVerificationError.
                DateTime stamped = TimeStampClient.Verify(token, value);
                return new ActionResult(ActionStatus.Success, EDocMessages.SignatureTimeValueVerificationSuccess, stamped.ToLocalTime());
            });

            // OrderByDescending is stable, so the earliest step of the worst severity supplies the
            // message. When every step succeeds, the report is plain OK.
            ActionStep worst = steps.OrderByDescending(s => ActionResult.Severity(s.Status)).First();
            ActionResult report = worst.Status == ActionStatus.Success
                ? ActionResult.Ok()
                : new ActionResult(worst.Status, worst.Result.Message, worst.Result.Args);
            report.Details.AddRange(steps);
            return report;
        }

        /// <summary>
        /// The certificate's key usage allows signing and it is valid now; when signing, its
        /// private key must be at hand.
        /// </summary>
        private static ActionResult CheckCertificate(X509Certificate2 cert, bool signing)
        {
            // Key usage is checked in both modes. The validity period and private key are checked
            // only when signing, against local time, as NotBefore and NotAfter are.
            if (!SignatureHelper.IsRightUsageSigning(cert))
                return ActionResult.Failed(EDocMessages.CertUsageCheckError, cert.Subject);
            if (signing && (DateTime.Now < cert.NotBefore || DateTime.Now > cert.NotAfter))
                return ActionResult.Failed(EDocMessages.CertValidationError, cert.Subject);
            if (signing && !SignatureHelper.GetCertificatePrivateKeyTwo(cert))
                return ActionResult.Failed(EDocMessages.PrivateKeyMissing, cert.Subject);
            return ActionResult.Ok();
        }

        /// <summary>
        /// The certificate chains to a trusted root at the given time (revocation is the OCSP
        /// step's job); issuer is the certificate above it.
        /// </summary>
        private static ActionResult CheckChain(X509Certificate2 cert, DateTime time, out X509Certificate2 issuer)
        {
            X509Chain chain = new X509Chain();
            // Revocation is left to CheckOcsp; here the chain is only built and checked for trust
            // at the given time.
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.ChainPolicy.VerificationTime = time;
            bool valid = chain.Build(cert);
            // The issuer is taken even when the build fails, as long as the chain reached past the
            // leaf. A chain holding only the certificate gives null.
            issuer = chain.ChainElements.Count > 1 ? chain.ChainElements[1].Certificate : null;
            if (valid)
                return ActionResult.Ok();
            X509ChainStatusFlags flags = chain.ChainStatus.Aggregate(X509ChainStatusFlags.NoError, (f, s) => f | s.Status);
            string text = string.Join("; ", chain.ChainStatus.Select(s => s.StatusInformation.Trim()));
            // UntrustedRoot is tested before PartialChain, so UntrustedRoot together with
            // NotTimeValid reports RootCertNotCorrect. The text joins all status descriptions.
            if ((flags & X509ChainStatusFlags.UntrustedRoot) != 0)
                return ActionResult.Failed(EDocMessages.RootCertNotCorrect, text);
            if ((flags & X509ChainStatusFlags.PartialChain) != 0)
                return ActionResult.Failed(EDocMessages.CertChainFail_2, text);
            return ActionResult.Failed(EDocMessages.CertChainFail, text);
        }

        /// <summary>
        /// Checks the OCSP response given, else asks the responder the certificate names (and
        /// hands its answer back). No answer is a warning; revoked or unknown fails.
        /// </summary>
        private static ActionResult CheckOcsp(X509Certificate2 cert, X509Certificate2 issuer, ref byte[] response)
        {
            // Without an issuer, no OCSP request can be built, so the result is a Warning.
            if (issuer == null)
                return new ActionResult(ActionStatus.Warning, EDocMessages.CertChainFail_2, cert.Issuer);
            if (response == null)
            {
                // Only the first responder URL is tried.
                IList<string> urls = OcspClient.GetUrls(cert);
                if (urls.Count == 0)
                    return new ActionResult(ActionStatus.Warning, EDocMessages.Incorrect_OCSP_URL, "");
                try
                {
                    response = OcspClient.Request(cert, issuer, urls[0], EdocLibConfig.Instance.Timeout);
                }
                catch (Exception ex)
                {
                    // Network or responder errors are Warnings, not Fails. Signing at the Verified
                    // level still treats them as fatal.
                    return new ActionResult(ActionStatus.Warning, EDocMessages.OCSPError, ex.Message);
                }
            }
            // Check returns null for a good status. "revoked" and "unknown" map to their own
            // messages, and any other text becomes an OCSP Fail carrying that text.
            string reason = OcspClient.Check(response, cert, issuer);
            if (reason == null)
                return ActionResult.Ok();
            if (reason == "revoked")
                return ActionResult.Failed(EDocMessages.CertificateRevoked, cert.Subject);
            if (reason == "unknown")
                return ActionResult.Failed(EDocMessages.CertificateNotFound, cert.Subject);
            return ActionResult.Failed(EDocMessages.OCSPError, reason);
        }
    }
}
