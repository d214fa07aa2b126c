// Stand-in for the certificate authority's services: an RFC 3161 time-stamp authority at /tsa and an
// OCSP responder at /ocsp on 127.0.0.1. Revoked serials are kept in ~/.testpki/revoked.txt.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509.Store;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace TestPki
{
    public sealed class PkiServer : IDisposable
    {
        public readonly string TsaUrl, OcspUrl;
        private static readonly string RevokedPath = Path.Combine(Pki.Folder, "revoked.txt");
        private readonly HttpListener _listener = new HttpListener();
        private readonly BcCertificate _root, _tsa;
        private readonly AsymmetricKeyParameter _rootKey, _tsaKey;

        public PkiServer(TestIdentity id, int port = 8090)
        {
            _root = DotNetUtilities.FromX509Certificate(id.Root);
            _tsa = DotNetUtilities.FromX509Certificate(id.Tsa);
            _rootKey = Pki.PrivateKey(id.Root);
            _tsaKey = Pki.PrivateKey(id.Tsa);
            var prefix = "http://127.0.0.1:" + port + "/";
            TsaUrl = prefix + "tsa";
            OcspUrl = prefix + "ocsp";
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Serves on 8090; while a running TestPki.exe holds that port (it answers OCSP, the certificates' AIA,
        /// from the same ~/.testpki), serves the time-stamps on a free port of its own.
        /// </summary>
        public static PkiServer Start(TestIdentity id)
        {
            try
            {
                return new PkiServer(id);
            }
            catch (Exception)
            {
                var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                free.Start();
                var port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                return new PkiServer(id, port);
            }
        }

        /// <summary>From now on OCSP answers "revoked" for this certificate (also in other processes).</summary>
        public void Revoke(X509Certificate2 cert)
        {
            Directory.CreateDirectory(Pki.Folder);
            File.AppendAllText(RevokedPath, new BigInteger(cert.SerialNumber, 16).ToString(16) + " " + DateTime.UtcNow.ToString("o") + Environment.NewLine);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var response = context.Response;
                try
                {
                    var body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    byte[] answer = null;
                    if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/tsa")
                    {
                        answer = TimeStamp(body.ToArray());
                        response.ContentType = "application/timestamp-reply";
                    }
                    else if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/ocsp")
                    {
                        answer = Ocsp(body.ToArray());
                        response.ContentType = "application/ocsp-response";
                    }
                    if (answer == null)
                    {
                        response.StatusCode = 404;
                    }
                    else
                    {
                        response.ContentLength64 = answer.Length;
                        response.OutputStream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("TestPki: " + e.Message);
                    response.StatusCode = 400;
                }
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        private byte[] TimeStamp(byte[] request)
        {
            var generator = new TimeStampTokenGenerator(_tsaKey, _tsa, TspAlgorithms.Sha256, "1.2.3.4.1");
            generator.SetCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new[] { _tsa })));
            return new TimeStampResponseGenerator(generator, TspAlgorithms.Allowed)
                .Generate(new TimeStampRequest(request), BigInteger.ValueOf(DateTime.UtcNow.Ticks), DateTime.UtcNow).GetEncoded();
        }

        private byte[] Ocsp(byte[] request)
        {
            var ocspRequest = new OcspReq(request);
            var revoked = (File.Exists(RevokedPath) ? File.ReadAllLines(RevokedPath) : new string[0])
                .Select(l => l.Split(' ')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => DateTime.Parse(p[1]).ToUniversalTime());
            var generator = new BasicOcspRespGenerator(new RespID(_root.SubjectDN));
            foreach (var single in ocspRequest.GetRequestList())
            {
                var certId = single.GetCertID();
                if (!new CertificateID(certId.HashAlgOid, _root, certId.SerialNumber).Equals(certId))
                {
                    generator.AddResponse(certId, new UnknownStatus());
                }
                else if (revoked.TryGetValue(certId.SerialNumber.ToString(16), out var time))
                {
                    // The revocation file keeps no reason, so every listed serial is reported with
                    // keyCompromise and the time written in the file.
                    generator.AddResponse(certId, new RevokedStatus(time, CrlReason.KeyCompromise));
                }
                else
                {
                    generator.AddResponse(certId, CertificateStatus.Good);
                }
            }
            var nonce = ocspRequest.RequestExtensions?.GetExtension(OcspObjectIdentifiers.PkixOcspNonce);
            if (nonce != null)
            {
                generator.SetResponseExtensions(new X509Extensions(new Hashtable { { OcspObjectIdentifiers.PkixOcspNonce, nonce } }));
            }
            var basic = generator.Generate("SHA256WithRSA", _rootKey, new[] { _root }, DateTime.UtcNow);
            return new OCSPRespGenerator().Generate(OcspRespStatus.Successful, basic).GetEncoded();
        }
    }
}
