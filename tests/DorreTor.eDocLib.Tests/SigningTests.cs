/*
 * Signing and verification tests against a test PKI that PkiFixture issues once per class and
 * serves over HTTP for OCSP and time-stamp requests. The cases are: EdocManager signing two files
 * with and without a time-stamp, and the Verified level with a template, step events and an
 * embedded OCSP answer. Others cover tampering after signing, which fails at the digest step, and
 * a certificate revoked after signing, which fails at the OCSP step. The rest cover a TSA that
 * never answers, ended by timeout or thread abort, and certificates refused before signing. Signed
 * and Open round-trip documents through their bytes, so checks read what a reopened container
 * holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using OnlineSignerLocal.Core.Logics;
using OnlineSignerLocal.Model.DTOs;
using TestPki;
using Xunit;

namespace DorreTor.eDocLib.Tests
{
    /// <summary>
    /// As a class fixture it is created once for SigningTests and disposed after its last test, so
    /// every test shares one identity and one running server.
    /// </summary>
    public sealed class PkiFixture : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so Id exists when the server is
        /// started with it.
        /// </summary>
        public readonly TestIdentity Id = Pki.Issue();
        public readonly PkiServer Server;

        public PkiFixture()
        {
            Server = PkiServer.Start(Id);
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class SigningTests : IClassFixture<PkiFixture>
    {
        private readonly PkiFixture m_Pki;

        public SigningTests(PkiFixture pki)
        {
            m_Pki = pki;
        }

        private static List<FileDetailDto> TwoFiles()
        {
            return new List<FileDetailDto>
            {
                new FileDetailDto { Name = "a.txt", RawData = Encoding.UTF8.GetBytes("first") },
                new FileDetailDto { Name = "b.txt", RawData = Encoding.UTF8.GetBytes("second") }
            };
        }

        private static EDocument Open(byte[] bytes)
        {
            EDocument doc = new EDocument(new OpenXMLStorageProvider());
            doc.Open(bytes);
            return doc;
        }

        /// <summary>
        /// Signs a one-file document at the given level, asserts success and returns it reopened
        /// from its bytes, so verification sees only what was saved.
        /// </summary>
        private EDocument Signed(X509Certificate2 cert, SignatureLevel level)
        {
            EDocument doc = new EDocument(new OpenXMLStorageProvider());
            doc.AddFile(Encoding.UTF8.GetBytes("first"), "a.txt");
            ActionResult result = doc.Sign(new SignatureOptions { SigningCertificate = cert, Level = level }, null);
            Assert.Equal(ActionStatus.Success, result.Status);
            return Open(doc.GetEdocBytes());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EdocManager_SignsTwoFilesAndVerifiesThem(bool timestamped)
        {
            // A null TSA url gives an untimestamped signature, which the last assertions tie to
            // SignatureLevel.Basic.
            byte[] bytes = new EdocManager().Sign(TwoFiles(), m_Pki.Id.Signing, m_Pki.Id.Authentication,
                timestamped ? m_Pki.Server.TsaUrl : null).RawData;

            EdocVerificationMappedDto report = new EdocManager().VerifyAll(bytes);

            // The message lists each step's id, status and text, so a failure shows which step
            // broke.
            Assert.True(report.AllStatus == "Success", string.Join("; ", report.ActionBase[0].Action.Select(a => a.Id + " " + a.Result.Status + " " + a.Result.Message)));
            ActionBaseMappedDto signature = Assert.Single(report.ActionBase);
            Assert.Equal("Success", signature.Result.Status);
            // Exactly six verification steps are expected, each with Success.
            Assert.Equal(6, signature.Action.Count);
            Assert.All(signature.Action, a => Assert.Equal("Success", a.Result.Status));
            EDocument doc = Open(bytes);
            Assert.Equal(new[] { "a.txt", "b.txt" }, doc.Files.Select(f => f.Name).OrderBy(n => n));
            Assert.Equal(timestamped, doc.Signatures[0].TimeStamp != null);
            Assert.Equal(timestamped ? SignatureLevel.Timestamped : SignatureLevel.Basic, doc.Signatures[0].SigOptions.Level);
        }

        [Fact]
        public void Sign_Verified_ThroughConfiguredAuthority_EmbedsOcspAndVerifies()
        {
            EDocument doc = new EDocument(new OpenXMLStorageProvider(), ContainerTests.Sample());
            doc.AddFile(Encoding.UTF8.GetBytes("first"), "a.txt");
            doc.SetMetadataValue("Contract number", "7");
            // Properties are built from the template's first custom signature type, and Role is
            // set on them before signing.
            SignatureProperties props = new SignatureProperties(doc.CustomTemplate.signatures.customTypes[0]);
            props["Role"] = "Director";
            List<string> events = new List<string>();
            // Start events add +Action and completion events add -Action, so the first and last
            // entries show the template step encloses the whole signing.
            doc.CheckStarted += (s, e) => events.Add("+" + e.Step.Action);
            doc.CheckCompleted += (s, e) => events.Add("-" + e.Step.Action);

            ActionResult result = doc.Sign(new SignatureOptions
            {
                SigningCertificate = m_Pki.Id.Signing, TsaCertificate = m_Pki.Id.Authentication, Level = SignatureLevel.Verified
            }, props);

            Assert.Equal(ActionStatus.Success, result.Status);
            Assert.Equal("+CreateSignatureFromTemplateFile", events.First());
            Assert.Equal("-CreateSignatureFromTemplateFile", events.Last());
            Assert.Contains("-TimeStampRequest", events);
            // Once signed, the document refuses new files with EDocException.
            Assert.Throws<EDocException>(() => doc.AddFile(new byte[1], "late.txt"));
            EDocument opened = Open(doc.GetEdocBytes());
            Assert.Equal(SignatureLevel.Verified, opened.Signatures[0].SigOptions.Level);
            Assert.Equal("Test Person", opened.Signatures[0].Name);
            Assert.Equal(ActionStatus.Success, opened.VerifyAll().Status);
            Assert.Equal(ActionStatus.Success, opened.Signatures[0].VerificationReport.Status);
        }

        [Fact]
        public void DocumentChangedAfterSigning_FailsAtTheDigestStep()
        {
            EDocument doc = new EDocument(new OpenXMLStorageProvider());
            doc.AddFile(Encoding.UTF8.GetBytes("first"), "a.txt");
            doc.Sign(new SignatureOptions { SigningCertificate = m_Pki.Id.Signing }, null);
            // Writing into an empty MemoryStream keeps it expandable, so the package part can be
            // rewritten with a different length.
            MemoryStream ms = new MemoryStream();
            ms.Write(doc.GetEdocBytes(), 0, doc.GetEdocBytes().Length);
            // Replaces the a.txt part with two other bytes; disposing the package flushes the
            // change into ms before ToArray.
            using (Package package = Package.Open(ms, FileMode.Open, FileAccess.ReadWrite))
            using (Stream s = package.GetPart(new Uri("/EDoc/Documents/a.txt", UriKind.Relative)).GetStream(FileMode.Create))
                s.Write(new byte[] { 1, 2 }, 0, 2);

            EDocument changed = Open(ms.ToArray());

            Assert.Equal(ActionStatus.Fail, changed.VerifyAll().Status);
            // Single also asserts that the digest check is the only failed step.
            ActionStep failed = changed.Signatures[0].VerificationReport.Details.Single(d => d.Status == ActionStatus.Fail);
            Assert.Equal(EDocActions.DocumentDigestChecking, failed.Action);
            Assert.Equal(EDocMessages.DigestMismatch, failed.Result.Message);
        }

        [Fact]
        public void RevokedSigningCertificate_FailsAtOcspStep()
        {
            // A fresh person certificate under the fixture's root, so revoking it leaves the
            // shared signing certificate valid for the other tests.
            X509Certificate2 cert = Pki.CreateCertificate(Pki.PersonSubject, m_Pki.Id.Root,
                X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation, Pki.SignPolicyOid);
            EDocument doc = Signed(cert, SignatureLevel.Basic);
            // Revoked only after signing, so the failure comes from the OCSP check made at
            // verification.
            m_Pki.Server.Revoke(cert);

            Assert.Equal(ActionStatus.Fail, doc.VerifyAll().Status);
            ActionStep failed = doc.Signatures[0].VerificationReport.Details.Single(d => d.Status == ActionStatus.Fail);
            Assert.Equal(EDocActions.CertificateOnlineCheckByOCSP, failed.Action);
            Assert.Equal(EDocMessages.CertificateRevoked, failed.Result.Message);
        }

        [Theory]
        [InlineData(false, EDocMessages.TSAError)]
        [InlineData(true, EDocMessages.USER_ABORTED_TSA)]
        public void SilentTsa_TimedOutOrAborted_GivesFailedResult(bool abort, EDocMessages message)
        {
            // Port 0 lets the system pick a free port; connections are accepted but nothing reads
            // or replies, so the time-stamp request gets no answer.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            // Two seconds makes the timeout case fail fast, while 30 seconds lets the abort, not
            // the timeout, end the request; finally restores 30 on the shared config.
            EdocLibConfig.Instance.Timeout = TimeSpan.FromSeconds(abort ? 30 : 2);
            try
            {
                EDoc doc = new EDoc(new OpenXMLFileProvider());
                doc.AddFile(new byte[] { 1 }, "a.txt");
                ActionResult result = null;
                Exception error = null;
                // Signing runs on its own thread so it can be aborted and bounded by Join; any
                // exception is kept in error rather than left unhandled on the worker.
                Thread signing = new Thread(() => { try { result = doc.Sign(new SignatureOptions { SigningCertificate = m_Pki.Id.Signing, Level = SignatureLevel.Timestamped },
                    null, "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/tsa"); } catch (Exception ex) { error = ex; } });
                if (abort)
                    doc.CheckStarted += (s, e) =>
                    {
                        if (e.Step.Action == EDocActions.TimeStampRequest)
                            new Thread(() => { Thread.Sleep(500); signing.Abort(); }).Start();
                    };
                signing.Start();

                // Twenty seconds covers both the 2-second timeout and the 500 ms abort.
                Assert.True(signing.Join(TimeSpan.FromSeconds(20)));
                Assert.Null(error);
                Assert.Equal(ActionStatus.Fail, result.Status);
                Assert.Equal(message, result.Message);
                // A failed time-stamp leaves the document unsigned.
                Assert.False(doc.Signed);
            }
            finally
            {
                EdocLibConfig.Instance.Timeout = TimeSpan.FromSeconds(30);
                silent.Stop();
            }
        }

        [Theory]
        [InlineData("authentication", EDocActions.CertificateChecking, EDocMessages.CertUsageCheckError)]
        [InlineData("untrusted", EDocActions.CertificateChainChecking, EDocMessages.RootCertNotCorrect)]
        public void Sign_RefusesACertificate(string kind, EDocActions step, EDocMessages message)
        {
            // The authentication certificate fails the usage check; a certificate made with no
            // issuer passed has no chain to the test root and fails the chain check.
            X509Certificate2 cert = kind == "authentication"
                ? m_Pki.Id.Authentication
                : Pki.CreateCertificate("CN=Untrusted Signer", null, X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation);
            EDocument doc = new EDocument(new OpenXMLStorageProvider());
            doc.AddFile(new byte[] { 1 }, "a.txt");

            ActionResult result = doc.Sign(new SignatureOptions { SigningCertificate = cert }, null);

            Assert.Equal(ActionStatus.Fail, result.Status);
            Assert.Equal(message, result.Message);
            // The last detail is the step that stopped signing.
            Assert.Equal(step, result.Details.Last().Action);
            Assert.False(doc.Signed);
        }
    }
}
