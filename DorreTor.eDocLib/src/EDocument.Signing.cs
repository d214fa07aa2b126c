/*
 * Builds a new enveloping XAdES signature over the document's parts and appends it to
 * m_Signatures. Sign wraps CreateSignature in one outer step. CreateSignature runs each stage
 * through RunStep, which raises CheckStarted and CheckCompleted, records the step and stops the
 * sequence at the first Fail. The stages run in this order: certificate check, chain check, OCSP
 * (Verified level only), a manifest of SHA-256 part digests, an RSA-SHA256 signature over the
 * manifest object and the signed properties, then a time stamp on the signature value unless the
 * level is Basic. Unsigned properties are added last, and the saved XML is parsed back by
 * LoadSignature.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Xml;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;

namespace DorreTor.eDocLib
{
    public partial class EDocument
    {
        /// <summary>
        /// LoadSignature and Encapsulated find the time-stamp and OCSP values under the "xades"
        /// prefix bound to this namespace.
        /// </summary>
        internal const string XadesNamespace = "http://uri.etsi.org/01903/v1.3.2#";
        /// <summary>
        /// This is the namespace of the Property elements that carry SignatureProperties values
        /// inside the commitment type qualifier.
        /// </summary>
        internal const string PropertyNamespace = "urn:dorretor:edoc:signature-properties";
        /// <summary>
        /// These URIs go into DigestMethod and SignatureMethod. The manifest, both references and
        /// the certificate digest all use SHA-256.
        /// </summary>
        private const string Sha256Url = "http://www.w3.org/2001/04/xmlenc#sha256";
        private const string RsaSha256Url = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";

        /// <summary>
        /// Raised before each step of Sign and VerifyAll.
        /// </summary>
        public event EventHandler<EDocEventArgs> CheckStarted;

        /// <summary>
        /// Raised after each step of Sign and VerifyAll, with the step's result.
        /// </summary>
        public event EventHandler<EDocEventArgs> CheckCompleted;

        /// <summary>
        /// Adds a signature at options.Level. The time-stamp authority is timeStampUrl, else the
        /// EdocLibConfig authority for the signing certificate's issuer. The outer step
        /// CreateSignatureFromTemplateFile ends last, with the overall result.
        /// </summary>
        public ActionResult Sign(SignatureOptions options, SignatureProperties properties, string timeStampUrl = null)
        {
            // The outer step starts before any inner step and completes after all of them, so
            // listeners see the inner events nested inside it.
            ActionStep create = new ActionStep(EDocActions.CreateSignatureFromTemplateFile);
            CheckStarted?.Invoke(this, new EDocEventArgs(create));
            List<ActionStep> steps = new List<ActionStep>();
            ActionResult failed = CreateSignature(options, properties, timeStampUrl, steps);
            // A fresh result is built instead of reusing the failing step's result, so that result
            // does not get a Details list holding its own step. Its status is Fail, since
            // CreateSignature returns only Fail results.
            ActionResult result = failed == null
                ? ActionResult.Ok()
                : new ActionResult(failed.Status, failed.Message, failed.Args);
            // Details holds every step that ran, including the failing one, in run order.
            result.Details.AddRange(steps);
            create.Result = result;
            CheckCompleted?.Invoke(this, new EDocEventArgs(create));
            return result;
        }

        /// <summary>
        /// Null when the signature was added, else the result of the step that failed.
        /// </summary>
        private ActionResult CreateSignature(SignatureOptions options, SignatureProperties properties, string timeStampUrl, List<ActionStep> steps)
        {
            X509Certificate2 cert = options.SigningCertificate;
            X509Certificate2 issuer = null;
            // With signing true, CheckCertificate also requires the certificate to be valid now
            // and to have its private key at hand.
            ActionResult r = RunStep(steps, EDocActions.CertificateChecking, EDocMessages.CertValidationError,
                () => CheckCertificate(cert, true));
            if (r.Status == ActionStatus.Fail)
                return r;
            // The chain is checked at the current time. The issuer it returns is needed for the
            // OCSP request and is null when the chain holds only the leaf.
            r = RunStep(steps, EDocActions.CertificateChainChecking, EDocMessages.CertChainFail,
                () => CheckChain(cert, DateTime.Now, out issuer));
            if (r.Status == ActionStatus.Fail)
                return r;

            byte[] ocsp = null;
            // Only Verified signatures embed an OCSP response. For other levels ocsp stays null,
            // so AddUnsignedProperties writes no RevocationValues.
            if (options.Level == SignatureLevel.Verified)
            {
                r = RunStep(steps, EDocActions.CertificateOnlineCheckByOCSP, EDocMessages.OCSPError,
                    () => CheckOcsp(cert, issuer, ref ocsp));
                // A Warning is fatal here too, whether it comes from no issuer, no responder URL
                // or no answer. The step keeps its Warning in Details, but Sign reports Fail with
                // that step's message.
                if (r.Status != ActionStatus.Success)
                    return ActionResult.Failed(r.Message, r.Args);
            }

            // The "N" format gives 32 hex digits without hyphens. The leading letter keeps the Id
            // a valid XML name even when the first hex digit is a number. The Ids id + "-Object"
            // and id + "-SignedProperties" derive from it, and verification expects exactly those.
            string id = "S" + Guid.NewGuid().ToString("N");
            // Whitespace is kept so that the canonical form being signed matches the XML that is
            // later saved and reloaded.
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            XmlElement manifest = null;
            r = RunStep(steps, EDocActions.DocumentDigestCalculation, EDocMessages.SigningError, () =>
            {
                // SignedXml does not dereference the manifest. The manifest is signed as the
                // content of an Object, and verification compares its digests with the parts
                // itself.
                manifest = doc.CreateElement("Manifest", SignedXml.XmlDsigNamespaceUrl);
                // PartDigests is sorted ordinally, so the References appear in part-name order.
                foreach (KeyValuePair<string, byte[]> part in PartDigests())
                {
                    XmlElement reference = (XmlElement)manifest.AppendChild(doc.CreateElement("Reference", SignedXml.XmlDsigNamespaceUrl));
                    reference.SetAttribute("URI", part.Key);
                    XmlElement method = (XmlElement)reference.AppendChild(doc.CreateElement("DigestMethod", SignedXml.XmlDsigNamespaceUrl));
                    method.SetAttribute("Algorithm", Sha256Url);
                    reference.AppendChild(doc.CreateElement("DigestValue", SignedXml.XmlDsigNamespaceUrl)).InnerText = Convert.ToBase64String(part.Value);
                }
                return ActionResult.Ok();
            });
            if (r.Status == ActionStatus.Fail)
                return r;

            XmlDocument signature = null;
            // ComputeSignature throws EDocException when the certificate has no RSA private key.
            // RunStep turns that into a Fail that keeps PrivateKeyMissing and its arguments.
            r = RunStep(steps, EDocActions.SignatureValueCalculation, EDocMessages.SigningError, () =>
            {
                signature = ComputeSignature(doc, id, manifest, cert, properties);
                return ActionResult.Ok();
            });
            if (r.Status == ActionStatus.Fail)
                return r;

            byte[] token = null;
            if (options.Level != SignatureLevel.Basic)
            {
                // The time stamp covers the raw SignatureValue bytes, the same bytes
                // VerifySignature later passes to TimeStampClient.Verify.
                byte[] value = Convert.FromBase64String(signature.DocumentElement["SignatureValue", SignedXml.XmlDsigNamespaceUrl].InnerText);
                r = RunStep(steps, EDocActions.TimeStampRequest, EDocMessages.TSAError, () =>
                {
                    // An explicit URL wins even when it is empty. Because "" is not null, the
                    // config is skipped and the step fails with TSA_URL_Missing.
                    string url = timeStampUrl ?? EdocLibConfig.Instance.GetTsaUrl(cert.Issuer);
                    if (string.IsNullOrEmpty(url))
                        return ActionResult.Failed(EDocMessages.TSA_URL_Missing, cert.Issuer);
                    try
                    {
                        token = TimeStampClient.Request(url, value, options.TsaCertificate, EdocLibConfig.Instance.Timeout);
                    }
                    catch (Exception ex)
                    {
                        // An abort may arrive wrapped by the web request; it stays requested.
                        if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
                        {
                            // ResetAbort cancels the pending abort, so the step ends as
                            // USER_ABORTED_TSA and the ThreadAbortException is not rethrown at the
                            // end of the catch.
                            Thread.ResetAbort();
                            return ActionResult.Failed(EDocMessages.USER_ABORTED_TSA);
                        }
                        // Any other error fails the step with the URL and the exception text, so
                        // RunStep never sees the exception.
                        return ActionResult.Failed(EDocMessages.TSAError, url, ex.Message);
                    }
                    return ActionResult.Ok();
                });
                if (r.Status == ActionStatus.Fail)
                    return r;
            }

            // The unsigned properties lie outside both references (the manifest Object and
            // SignedProperties), so adding the token and OCSP response now leaves the signature
            // value valid.
            AddUnsignedProperties(signature, token, ocsp);
            byte[] xml;
            using (MemoryStream ms = new MemoryStream())
            {
                signature.Save(ms);
                xml = ms.ToArray();
            }
            // The section is parsed from the saved bytes, so its Xml, Id, times and level come
            // from exactly what is stored.
            m_Signatures.Add(LoadSignature(xml));
            // The previous verification does not cover the new signature, so it is cleared.
            VerificationReport = null;
            m_Dirty = true;
            // Null tells Sign that every step passed.
            return null;
        }

        /// <summary>
        /// Runs one step between CheckStarted and CheckCompleted; an exception becomes a Fail
        /// result with the given message.
        /// </summary>
        private ActionResult RunStep(List<ActionStep> steps, EDocActions action, EDocMessages onError, Func<ActionResult> check)
        {
            ActionStep step = new ActionStep(action);
            CheckStarted?.Invoke(this, new EDocEventArgs(step));
            try
            {
                // check may return Fail or Warning without throwing, and that result is recorded
                // as it is.
                step.Result = check();
            }
            catch (EDocException ex)
            {
                // An EDocException keeps its own message id and arguments instead of onError.
                step.Result = ActionResult.Failed(ex.Code, ex.Args);
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                // Any other exception becomes a Fail with onError and the exception text.
                // ThreadAbortException is filtered out above and propagates, so that step is never
                // added and gets no CheckCompleted.
                step.Result = ActionResult.Failed(onError, ex.Message);
            }
            steps.Add(step);
            CheckCompleted?.Invoke(this, new EDocEventArgs(step));
            return step.Result;
        }

        /// <summary>
        /// SHA-256 of every document and metadata part, by part name.
        /// </summary>
        private SortedDictionary<string, byte[]> PartDigests()
        {
            // Ordinal comparison makes the order independent of culture, so the manifest order is
            // the same wherever it is built.
            SortedDictionary<string, byte[]> digests = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
            using (SHA256 sha = SHA256.Create())
            {
                // Document files are keyed under DocumentsFolder. A metadata part with the same
                // key would replace that file's digest.
                foreach (SignedFiles file in m_Files)
                    digests[DocumentsFolder + file.Name] = sha.ComputeHash(file.Data);
                foreach (KeyValuePair<string, byte[]> part in MetadataParts(true))
                    digests[part.Key] = sha.ComputeHash(part.Value);
            }
            return digests;
        }

        /// <summary>
        /// The signing happens against an empty document, so the manifest and qualifying properties
        /// exist only inside the DataObjects. EDocSignedXml resolves their Ids there.
        /// </summary>
        private static XmlDocument ComputeSignature(XmlDocument doc, string id, XmlElement manifest, X509Certificate2 cert, SignatureProperties properties)
        {
            EDocSignedXml signedXml = new EDocSignedXml(doc);
            // GetRSAPrivateKey yields null when no RSA private key is available, and that case is
            // reported as PrivateKeyMissing.
            signedXml.SigningKey = cert.GetRSAPrivateKey();
            if (signedXml.SigningKey == null)
                throw new EDocException(EDocMessages.PrivateKeyMissing, cert.Subject);
            signedXml.Signature.Id = id;
            // Exclusive C14N is used for SignedInfo and for each reference, so the digests do not
            // depend on namespaces declared by surrounding XML.
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signedXml.SignedInfo.SignatureMethod = RsaSha256Url;

            // SelectNodes(".") wraps the single element in the XmlNodeList that DataObject.Data
            // takes.
            DataObject manifestObject = new DataObject { Id = id + "-Object", Data = manifest.SelectNodes(".") };
            signedXml.AddObject(manifestObject);
            // The qualifying-properties object has no Id. Its SignedProperties child is referenced
            // through its own Id.
            DataObject qualifying = new DataObject { Data = QualifyingProperties(doc, id, cert, properties).SelectNodes(".") };
            signedXml.AddObject(qualifying);

            AddReference(signedXml, "#" + manifestObject.Id, "http://www.w3.org/2000/09/xmldsig#Object");
            AddReference(signedXml, "#" + id + "-SignedProperties", "http://uri.etsi.org/01903#SignedProperties");
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(cert));
            signedXml.KeyInfo = keyInfo;
            signedXml.ComputeSignature();

            // The signature is imported into a fresh document as its root element, which
            // LoadSignature and VerifySignature expect when they select /ds:Signature.
            XmlDocument result = new XmlDocument { PreserveWhitespace = true };
            result.AppendChild(result.ImportNode(signedXml.GetXml(), true));
            return result;
        }

        /// <summary>
        /// Each reference uses SHA-256 and exclusive C14N. Type marks the target either as an
        /// Object or as XAdES SignedProperties.
        /// </summary>
        private static void AddReference(SignedXml signedXml, string uri, string type)
        {
            Reference reference = new Reference(uri) { DigestMethod = Sha256Url, Type = type };
            reference.AddTransform(new XmlDsigExcC14NTransform());
            signedXml.AddReference(reference);
        }

        /// <summary>
        /// XAdES signed properties: signing time, signing certificate digest and the signature
        /// type's name with its property values (as a commitment type).
        /// </summary>
        private static XmlElement QualifyingProperties(XmlDocument doc, string id, X509Certificate2 cert, SignatureProperties properties)
        {
            XmlElement qp = Xades(doc, "QualifyingProperties");
            // Target ties the properties to the signature's Id.
            qp.SetAttribute("Target", "#" + id);
            XmlElement sp = Add(qp, Xades(doc, "SignedProperties"));
            sp.SetAttribute("Id", id + "-SignedProperties");
            XmlElement ssp = Add(sp, Xades(doc, "SignedSignatureProperties"));
            // The signing time is written in UTC with the invariant culture. LoadSignature parses
            // it back with AdjustToUniversal and shows it in local time.
            Add(ssp, Xades(doc, "SigningTime")).InnerText = DateTime.UtcNow.ToString(OpenXMLStorageProvider.DateFormat, CultureInfo.InvariantCulture);
            XmlElement certEl = Add(Add(ssp, Xades(doc, "SigningCertificate")), Xades(doc, "Cert"));
            XmlElement digest = Add(certEl, Xades(doc, "CertDigest"));
            Add(digest, doc.CreateElement("ds", "DigestMethod", SignedXml.XmlDsigNamespaceUrl)).SetAttribute("Algorithm", Sha256Url);
            // The certificate digest is the SHA-256 of its DER bytes. VerifySignature compares it
            // with the KeyInfo certificate.
            using (SHA256 sha = SHA256.Create())
                Add(digest, doc.CreateElement("ds", "DigestValue", SignedXml.XmlDsigNamespaceUrl)).InnerText = Convert.ToBase64String(sha.ComputeHash(cert.RawData));
            XmlElement issuerSerial = Add(certEl, Xades(doc, "IssuerSerial"));
            Add(issuerSerial, doc.CreateElement("ds", "X509IssuerName", SignedXml.XmlDsigNamespaceUrl)).InnerText = cert.Issuer;
            // SerialNumber is a hex string and is written in decimal, so "FF" becomes "255".
            Add(issuerSerial, doc.CreateElement("ds", "X509SerialNumber", SignedXml.XmlDsigNamespaceUrl)).InnerText = new Org.BouncyCastle.Math.BigInteger(cert.SerialNumber, 16).ToString();

            // The commitment type is written only when properties, its Type and Type.name are all
            // set. Values must then be non-null.
            if (properties != null && properties.Type != null && properties.Type.name != null)
            {
                XmlElement indication = Add(Add(sp, Xades(doc, "SignedDataObjectProperties")), Xades(doc, "CommitmentTypeIndication"));
                Add(Add(indication, Xades(doc, "CommitmentTypeId")), Xades(doc, "Identifier")).InnerText = properties.Type.name;
                Add(indication, Xades(doc, "AllSignedDataObjects"));
                XmlElement qualifier = Add(Add(indication, Xades(doc, "CommitmentTypeQualifiers")), Xades(doc, "CommitmentTypeQualifier"));
                // Values are ordered ordinally by key so the same properties give the same XML. A
                // null value becomes empty text.
                foreach (KeyValuePair<string, string> value in properties.Values.OrderBy(v => v.Key, StringComparer.Ordinal))
                {
                    XmlElement prop = Add(qualifier, doc.CreateElement("Property", PropertyNamespace));
                    prop.SetAttribute("name", value.Key);
                    prop.InnerText = value.Value ?? "";
                }
            }
            return qp;
        }

        /// <summary>
        /// The time-stamp token and the OCSP response, as XAdES unsigned properties.
        /// </summary>
        private static void AddUnsignedProperties(XmlDocument signature, byte[] token, byte[] ocsp)
        {
            // Basic signatures carry neither value, so no UnsignedProperties element is written
            // for them.
            if (token == null && ocsp == null)
                return;
            // This takes the first QualifyingProperties, and ComputeSignature writes exactly one.
            XmlElement qp = (XmlElement)signature.GetElementsByTagName("QualifyingProperties", XadesNamespace)[0];
            XmlElement usp = Add(Add(qp, Xades(signature, "UnsignedProperties")), Xades(signature, "UnsignedSignatureProperties"));
            if (token != null)
                Add(Add(usp, Xades(signature, "SignatureTimeStamp")), Xades(signature, "EncapsulatedTimeStamp")).InnerText = Convert.ToBase64String(token);
            if (ocsp != null)
                Add(Add(Add(usp, Xades(signature, "RevocationValues")), Xades(signature, "OCSPValues")), Xades(signature, "EncapsulatedOCSPValue")).InnerText = Convert.ToBase64String(ocsp);
        }

        private static XmlElement Xades(XmlDocument doc, string name)
        {
            return doc.CreateElement("xades", name, XadesNamespace);
        }

        /// <summary>
        /// Add returns the child so element paths can be chained.
        /// </summary>
        private static XmlElement Add(XmlElement parent, XmlElement child)
        {
            parent.AppendChild(child);
            return child;
        }

        /// <summary>
        /// Reads a signature part into its section; the level follows from the unsigned
        /// properties it holds.
        /// </summary>
        private static SignatureSection LoadSignature(byte[] xml)
        {
            XmlDocument doc = LoadXml(xml);
            XmlNamespaceManager ns = Namespaces(doc);
            // The Id comes from the root Signature element. Verification uses it to rebuild the
            // expected reference URIs.
            EdocSignatureSection section = new EdocSignatureSection { Xml = xml, Id = doc.DocumentElement.GetAttribute("Id") };
            // The first KeyInfo X509Certificate is taken as the signing certificate. A signature
            // without it, or without SigningTime, throws here.
            section.SigningCertificate = new X509Certificate2(Convert.FromBase64String(
                doc.SelectSingleNode("/ds:Signature/ds:KeyInfo/ds:X509Data/ds:X509Certificate", ns).InnerText));
            section.SigningTime = DateTime.Parse(doc.SelectSingleNode("//xades:SigningTime", ns).InnerText,
                CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal).ToLocalTime();
            SignatureLevel level = SignatureLevel.Basic;
            byte[] token = Encapsulated(doc, "EncapsulatedTimeStamp");
            if (token != null)
            {
                // Only the generation time is read from the token here. The token is checked
                // against the signature during verification.
                section.TimeStamp = new TimeStampInfo(new TimeStampToken(new CmsSignedData(token)).TimeStampInfo.GenTime);
                level = SignatureLevel.Timestamped;
            }
            // An OCSP value alone makes the level Verified, even without a time stamp.
            if (Encapsulated(doc, "EncapsulatedOCSPValue") != null)
                level = SignatureLevel.Verified;
            section.SigOptions = new SignatureOptions { SigningCertificate = section.SigningCertificate, Level = level };
            return section;
        }

        /// <summary>
        /// Returns the Base64-decoded content of the first element with this XAdES name anywhere in
        /// the document, or null when there is none.
        /// </summary>
        internal static byte[] Encapsulated(XmlDocument doc, string name)
        {
            XmlNode node = doc.SelectSingleNode("//xades:" + name, Namespaces(doc));
            return node == null ? null : Convert.FromBase64String(node.InnerText);
        }

        /// <summary>
        /// Whitespace is kept so that digests computed on the loaded XML match the ones made at
        /// signing.
        /// </summary>
        internal static XmlDocument LoadXml(byte[] xml)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            using (MemoryStream ms = new MemoryStream(xml))
                doc.Load(ms);
            return doc;
        }

        internal static XmlNamespaceManager Namespaces(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            ns.AddNamespace("xades", XadesNamespace);
            return ns;
        }

        /// <summary>
        /// Finds referenced Ids also inside the objects of a signature that is not in a document
        /// yet.
        /// </summary>
        private class EDocSignedXml : SignedXml
        {
            public EDocSignedXml(XmlDocument doc)
                : base(doc)
            {
            }

            /// <summary>
            /// During signing the document is empty, so the base lookup fails and the search falls
            /// back to each object's top elements and their descendants with a matching Id
            /// attribute. During verification the signature is in the document, and the base lookup
            /// finds the element.
            /// </summary>
            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                XmlElement found = base.GetIdElement(document, idValue);
                if (found != null)
                    return found;
                foreach (DataObject obj in Signature.ObjectList)
                {
                    foreach (XmlNode node in obj.Data)
                    {
                        XmlElement el = node as XmlElement;
                        if (el == null)
                            continue;
                        if (el.GetAttribute("Id") == idValue)
                            return el;
                        XmlElement inner = el.SelectSingleNode(".//*[@Id='" + idValue + "']") as XmlElement;
                        if (inner != null)
                            return inner;
                    }
                }
                return null;
            }
        }
    }
}
