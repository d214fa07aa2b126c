/*
 * Asks an OCSP responder whether a certificate is good, revoked or unknown. GetCertificateStatus
 * takes the issuer from a Windows chain and builds a SHA-1 certificate ID from the issuer and the
 * serial. It posts a DER request to the first OCSP URL in the authority information access
 * extension, then matches the reply back to that ID. Each failure along the way ends as Unknown
 * rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509.Extension;

namespace eSigner
{
    /// <summary>
    /// Sertifikatın statusunu OCSP ilə yoxlamaq
    /// </summary>
    public static class OcspClient
    {
        /// <summary>
        /// OCSP URL-ləri (AIA, id-ad-ocsp); sertifikatda AIA yoxdursa boş siyahı
        /// </summary>
        public static List<string> GetAuthorityInformationAccessOcspUrl(Org.BouncyCastle.X509.X509Certificate cert)
        {
            List<string> ocspUrls = new List<string>();
            Asn1OctetString value = cert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (value == null)
                return ocspUrls;

            AuthorityInformationAccess aia = AuthorityInformationAccess.GetInstance(X509ExtensionUtilities.FromExtensionValue(value));
            foreach (AccessDescription description in aia.GetAccessDescriptions())
            {
                // Only OCSP access entries whose location is a URI are kept; CA-issuer entries and
                // other name forms are skipped.
                if (description.AccessMethod.Equals(AccessDescription.IdADOcsp) &&
                    description.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
                {
                    ocspUrls.Add(DerIA5String.GetInstance(description.AccessLocation.Name).GetString());
                }
            }
            return ocspUrls;
        }

        /// <summary>
        /// Sertifikatın statusunu ilk OCSP URL-dən soruşmaq. Vericini tapmaq, sorğu göndərmək və ya
        /// cavabı oxumaq alınmasa Unknown qayıdır.
        /// </summary>
        public static CertificateStatus GetCertificateStatus(Org.BouncyCastle.X509.X509Certificate cert)
        {
            try
            {
                Org.BouncyCastle.X509.X509Certificate issuer = GetIssuerCertificate(cert);
                if (issuer == null)
                    return CertificateStatus.Unknown;

                CertificateID id = new CertificateID(CertificateID.HashSha1, issuer, cert.SerialNumber);
                OcspReqGenerator generator = new OcspReqGenerator();
                generator.AddRequest(id);

                // An empty URL list makes the index throw, and the catch turns that into Unknown;
                // URLs after the first are never tried.
                byte[] response = PostRequest(GetAuthorityInformationAccessOcspUrl(cert)[0], generator.Generate().GetEncoded());
                OcspResp ocspResponse = new OcspResp(response);
                // A non-successful response carries no certificate statuses, so it maps to
                // Unknown.
                if (ocspResponse.Status != OcspRespStatus.Successful)
                    return CertificateStatus.Unknown;

                BasicOcspResp basicResponse = (BasicOcspResp)ocspResponse.GetResponseObject();
                foreach (SingleResp single in basicResponse.Responses)
                {
                    // The response may hold entries for other certificates; only the first entry
                    // whose ID equals the request decides.
                    if (!single.GetCertID().Equals(id))
                        continue;
                    object status = single.GetCertStatus();
                    // Good is matched by equality and revoked by type; any other status object
                    // falls to Unknown.
                    if (status == Org.BouncyCastle.Ocsp.CertificateStatus.Good)
                        return CertificateStatus.Good;
                    if (status is RevokedStatus)
                        return CertificateStatus.Revoked;
                    return CertificateStatus.Unknown;
                }
            }
            catch (Exception)
            {
            }
            return CertificateStatus.Unknown;
        }

        /// <summary>
        /// Verici sertifikat: sertifikat zəncirinin ikinci elementi
        /// </summary>
        private static Org.BouncyCastle.X509.X509Certificate GetIssuerCertificate(Org.BouncyCastle.X509.X509Certificate cert)
        {
            X509Chain chain = new X509Chain();
            // Only the issuer certificate is wanted here, not its validity, so the chain is built
            // without revocation checks.
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.Build(new X509Certificate2(cert.GetEncoded()));
            // Element 0 is the certificate itself; a chain with fewer than two elements gives no
            // issuer.
            if (chain.ChainElements.Count < 2)
                return null;
            return CValidator.Cer_MS2BC(chain.ChainElements[1].Certificate);
        }

        private static byte[] PostRequest(string url, byte[] request)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Method = "POST";
            webRequest.ContentType = "application/ocsp-request";
            webRequest.Accept = "application/ocsp-response";
            // The body is the raw DER request, so its length is known before writing.
            webRequest.ContentLength = request.Length;
            using (Stream stream = webRequest.GetRequestStream())
            {
                stream.Write(request, 0, request.Length);
            }
            using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
            using (Stream stream = webResponse.GetResponseStream())
            using (MemoryStream buffer = new MemoryStream())
            {
                // The whole body is buffered before parsing; HTTP error codes throw from
                // GetResponse and reach the caller's catch.
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
