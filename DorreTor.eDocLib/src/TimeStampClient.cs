/*
 * Gets and checks RFC 3161 time-stamps. Request hashes the data with SHA-256 and builds a query
 * that asks for the TSA certificate, using a nonce taken from the current UTC ticks. It sends the
 * query through Post, validates the reply against the request and returns the encoded token.
 * Verify parses a token, compares its imprint with the data and validates it with the TSA
 * certificate carried inside the token.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// RFC 3161 time-stamps: asks a TSA for a token over SHA-256 of the data and checks one.
    /// </summary>
    internal static class TimeStampClient
    {
        internal static byte[] Request(string url, byte[] data, X509Certificate2 clientCertificate, TimeSpan timeout)
        {
            var generator = new TimeStampRequestGenerator();
            // Requests the TSA certificate in the token; Verify looks for the signer there and
            // fails when it is absent.
            generator.SetCertReq(true);
            byte[] digest;
            using (var sha = SHA256.Create())
            {
                digest = sha.ComputeHash(data);
            }
            // The nonce is the tick count at the moment of the call; Validate below checks that
            // the reply carries it back.
            var request = generator.Generate(TspAlgorithms.Sha256, digest, BigInteger.ValueOf(DateTime.UtcNow.Ticks));

            var response = new TimeStampResponse(Post(url, "application/timestamp-query", request.GetEncoded(), clientCertificate, timeout));
            // Throws when the token's imprint, nonce or certificate don't answer the request.
            response.Validate(request);
            // A rejected request comes back with a status but no token, so the status text is put
            // into the exception.
            if (response.TimeStampToken == null)
            {
                throw new TspException("The TSA gave no time-stamp: " + response.GetStatusString());
            }
            return response.TimeStampToken.GetEncoded();
        }

        /// <summary>
        /// Returns the token's time when it stamps this data and the TSA certificate in it signed it.
        /// </summary>
        internal static DateTime Verify(byte[] token, byte[] data)
        {
            var timeStamp = new TimeStampToken(new CmsSignedData(token));
            var info = timeStamp.TimeStampInfo;
            // The digest is recomputed with the algorithm named in the token, not a fixed SHA-256,
            // so tokens over other digests can be checked too.
            if (!Arrays.AreEqual(info.GetMessageImprintDigest(), DigestUtilities.CalculateDigest(info.MessageImprintAlgOid, data)))
            {
                throw new TspValidationException("The time-stamp is not over this data.");
            }
            foreach (Org.BouncyCastle.X509.X509Certificate cert in timeStamp.GetCertificates("Collection").GetMatches(timeStamp.SignerID))
            {
                // Checks the signature, the certificate's timeStamping usage and validity at the time.
                timeStamp.Validate(cert);
                // Returns after the first matching certificate validates; Validate throws when it
                // does not.
                return info.GenTime;
            }
            throw new TspValidationException("The time-stamp holds no TSA certificate.");
        }

        internal static byte[] Post(string url, string contentType, byte[] body, X509Certificate2 clientCertificate, TimeSpan timeout)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = contentType;
            request.Timeout = request.ReadWriteTimeout = (int)timeout.TotalMilliseconds;
            if (clientCertificate != null)
            {
                request.ClientCertificates.Add(clientCertificate);
            }
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // GetResponse throws a WebException for error HTTP statuses, so only a successful
            // reply body is returned.
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var result = new MemoryStream())
            {
                stream.CopyTo(result);
                return result.ToArray();
            }
        }
    }
}
