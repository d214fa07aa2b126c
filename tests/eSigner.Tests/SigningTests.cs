/*
 * Signs, verifies, encrypts and checks certificates against a test PKI whose OCSP and TSA answer
 * locally. PkiFixture is created once for the whole class through IClassFixture: it issues the
 * identity, starts the server, registers the issuer's TSA with the library and sets eSigner's
 * signing serial, and Dispose clears that setting and stops the server. Static reaches eSigner's
 * internal static methods by reflection, and WithFile prepares a form holding one dropped file
 * turned into an edoc. Settings changed inside a test are restored in finally blocks, because they
 * persist for the rest of the run.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DorreTor.eDocLib;
using DorreTor.eDocLib.Configuration;
using TestPki;
using Xunit;

namespace eSigner.Tests
{
    /// <summary>The test identity, its OCSP and TSA on 127.0.0.1, the library's TSA for its issuer and the default certificate in eSigner's settings.</summary>
    public sealed class PkiFixture : IDisposable
    {
        public readonly TestIdentity Id = Pki.Issue();
        public readonly PkiServer Server;
        /// <summary>
        /// The settings object is the shared Default instance taken by reflection from eSigner's
        /// assembly, so every change made through Setting is seen by all forms until it is reset.
        /// </summary>
        readonly object settings = typeof(Main).Assembly.GetType("eSigner.Settings1").GetProperty("Default").GetValue(null);

        public PkiFixture()
        {
            // The server has to be running before its TsaUrl is registered with the library on the
            // next line.
            Server = PkiServer.Start(Id);
            EdocLibConfig.Instance.Authorities.Add(new EDocLibAuthorityConfig(Id.Signing.Issuer, Server.TsaUrl));
            // Makes the identity's signing certificate the default certificate, which SignEdoc
            // then uses without asking.
            Setting("signcerserial", Id.Signing.SerialNumber);
        }

        public void Setting(string name, string value) => settings.GetType().GetProperty(name).SetValue(settings, value);

        public void Dispose()
        {
            // Resets the serial to empty so code running after this class does not find the test
            // certificate configured.
            Setting("signcerserial", "");
            Server.Dispose();
        }
    }

    public class SigningTests : IClassFixture<PkiFixture>
    {
        readonly PkiFixture pki;

        public SigningTests(PkiFixture pki) { this.pki = pki; }

        static object Static(string type, string method, params object[] args)
        {
            // Finds the method whether public or not and rethrows the inner exception, so a test
            // sees the method's own exception rather than the reflection wrapper.
            try { return typeof(Main).Assembly.GetType("eSigner." + type).GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>
        /// The caller owns and disposes the returned form.
        /// </summary>
        static Main WithFile(string work)
        {
            string a = Path.Combine(work, "a.txt");
            File.WriteAllText(a, "content of a.txt");
            Main main = Ui.Show();
            Ui.Call(main, "gDocument_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { a }), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
            // CreateEdoc runs after the drop, so the document it builds holds a.txt.
            Ui.Call(main, "CreateEdoc");
            return main;
        }

        [Fact]
        public void SignEdoc_SignsWithTheSettingsCertificate_AndRefusesItASecondTime() => Ui.Run(work =>
        {
            using (Main main = WithFile(work))
            using (Answers answers = new Answers(null))
            {
                Ui.Call(main, "SignEdoc");
                // The second call must be refused: the lines below expect one signature and one
                // message saying a certificate may sign only once.
                Ui.Call(main, "SignEdoc");
                var signatures = Ui.Get<EDocument>(main, "document").Signatures;
                Assert.Equal(pki.Id.Signing.SerialNumber, Assert.Single(signatures).SigningCertificate.SerialNumber);
                // A non-null timestamp shows that the TSA registered by the fixture was reached.
                Assert.NotNull(signatures[0].TimeStamp);
                Assert.Equal(new[] { "Bir sertifikat ilə sənədi yalnız bir dəfə imzalamaq olar" }, answers.Messages);
            }
        });

        [Fact]
        public void CertificateFormForSigning_PairsTheAuthenticationCertificate() => Ui.Run(work =>
        {
            using (CertificateForm form = new CertificateForm(1))
            {
                form.Show();
                DataGridView grid = Ui.Get<DataGridView>(form, "gCertificates");
                // The row is picked by serial number because the store may list other certificates
                // too.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Seriya nömrəsi"].Value == pki.Id.Signing.SerialNumber).Cells[0];
                Ui.Call(form, "SelectCertificate");
                // Choosing the signing certificate also fills the authentication serial from the
                // same identity and sets the static Main.DecrCerSerial to the signing serial.
                Assert.Equal(new[] { pki.Id.Signing.SerialNumber, pki.Id.Authentication.SerialNumber, pki.Id.Signing.SerialNumber },
                    new[] { form.SignCertificateSerial, form.AuthCertificateSerial, Main.DecrCerSerial });
                Assert.Equal(SignatureLevel.Timestamped, form.SignatureLevel);
            }
        });

        [Theory]
        [InlineData(false, "Yararlı")]
        [InlineData(true, "Yararsız")]
        public void OpenedEimza_ShowsItsVerifiedSignature_AndTheDetailsSteps(bool changed, string status) => Ui.Run(work =>
        {
            string path = Path.Combine(work, "signed.eimza");
            using (EDocument doc = new EDocument(new OpenXMLStorageProvider()))
            {
                doc.Open(Ui.Eimza(work, "a.txt"));
                // The authentication certificate serves as the TSA certificate, and the
                // timestamped level makes the signature carry a timestamp.
                doc.Sign(new SignatureOptions { SigningCertificate = pki.Id.Signing, TsaCertificate = pki.Id.Authentication, Level = SignatureLevel.Timestamped }, null);
                doc.Save(path);
            }
            // When changed is true, a.txt is rewritten inside the saved package after signing,
            // which must turn the status from "Yararlı" to "Yararsız".
            if (changed)
                using (Package package = Package.Open(path, FileMode.Open, FileAccess.ReadWrite))
                using (StreamWriter w = new StreamWriter(package.GetPart(new Uri("/EDoc/Documents/a.txt", UriKind.Relative)).GetStream(FileMode.Create)))
                    w.Write("changed after signing");
            using (Main main = Ui.Show(path))
            {
                // The opened document shows exactly one signature row, and its status_text holds
                // the verdict.
                Assert.Equal(status, Assert.Single(Ui.Get<DataTable>(main, "dtSignatures").Rows.Cast<DataRow>())["status_text"]);
                using (SignatureDetails details = new SignatureDetails(Ui.Get<EDocument>(main, "document"), 0))
                {
                    var rows = Ui.Get<DataSet>(details, "dsProperties").Tables[0].Rows.Cast<DataRow>();
                    // The online certificate-status step succeeds in both cases, since it checks
                    // the certificate and not the document content.
                    Assert.Equal("Müvəffəqiyyətlə", rows.Single(r => (string)r["PROPERTY_NAME"] == "Sertifikat statusunun onlayn yoxlanılması")["PROPERTY_VALUE"]);
                }
            }
        });

        [Fact]
        public void EncryptedPackage_OpensDecryptedWithTheIdentitysKey() => Ui.Run(work =>
        {
            string gizli = Path.Combine(work, "doc.gizli");
            using (Main main = Ui.Show())
            {
                // Encrypt works on paths under AppPath: it reads Document/sPackage.eimza and
                // Content/document.xml and writes Document/sPackageEn.eimza.
                Main.AppPath = work;
                File.Copy(Ui.Eimza(work, "a.txt"), Path.Combine(work, "Document", "sPackage.eimza"));
                File.Create(Path.Combine(work, "Content", "document.xml")).Close();
                Main.EncCerName = Path.Combine(work, "recipient.cer");
                // Only the public certificate is written as the recipient; opening the result
                // relies on the identity's private key.
                File.WriteAllBytes(Main.EncCerName, pki.Id.Signing.Export(X509ContentType.Cert));
                Ui.Call(main, "Encrypt");
                // The encrypted package is opened under a .gizli name.
                File.Copy(Path.Combine(work, "Document", "sPackageEn.eimza"), gizli);
                Ui.Call(main, "OpenDocument", gizli);
                Ui.Idle(main);
                string[] file = Assert.Single(Ui.Files(main));
                Assert.Equal("content of a.txt", File.ReadAllText(file[1]));
            }
        });

        [Fact]
        public void UserCertificates_ListsTheFolderSet_PassingOverACorruptFile_AndAHeaderDoubleClick() => Ui.Run(work =>
        {
            File.WriteAllBytes(Path.Combine(work, "recipient.cer"), pki.Id.Signing.Export(X509ContentType.Cert));
            File.WriteAllText(Path.Combine(work, "corrupt.cer"), "not a certificate");
            using (Main main = Ui.Show())
            {
                using (UserCertificates none = new UserCertificates(main))
                {
                    Ui.Call(none, "LoadCertificates"); // Mono's OnLoad would print what the Load handler throws
                    Assert.Empty(Ui.Get<DataGridView>(none, "gCertificates").Rows);
                }
                // Points the certificate folder at work for this block; finally resets it even
                // when an assertion fails.
                pki.Setting("userCertificatesPath", work);
                try
                {
                    using (UserCertificates form = new UserCertificates(main))
                    {
                        form.Show();
                        // Two .cer files are in the folder but only one row appears, so the
                        // unreadable file is passed over.
                        DataGridViewRow row = Assert.Single(Ui.Get<DataGridView>(form, "gCertificates").Rows.Cast<DataGridViewRow>());
                        Assert.Equal(pki.Id.Signing.Subject, row.Cells["subject"].Value);
                        Main.EncCerName = "";
                        // Row index -1 is the column header; a double click there must leave
                        // EncCerName empty and keep the form open.
                        Ui.Call(form, "gCertificates_CellDoubleClick", null, new DataGridViewCellEventArgs(1, -1));
                        Assert.Equal("", Main.EncCerName);
                        Assert.True(form.Visible);
                    }
                }
                finally { pki.Setting("userCertificatesPath", ""); }
            }
        });

        [Theory]
        [InlineData(false, new string[0])]
        [InlineData(true, new[] { "Sertifikatın ləğv olunmuşdur" })]
        public void CValidator_AsksTheCertificatesOcspResponder(bool revoked, string[] problems)
        {
            X509Certificate2 cert = pki.Id.Signing;
            if (revoked)
            {
                // A fresh certificate under the same root is revoked at the local server, so only
                // its OCSP answer reports revocation.
                cert = Pki.CreateCertificate("CN=Revoked Person, O=TestPki", pki.Id.Root, X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation);
                pki.Server.Revoke(cert);
            }
            // The result lists one Status row per problem found, and none for a good certificate.
            DataTable table = (DataTable)Static("CValidator", "CheckCertificateCompletely", cert);
            Assert.Equal(problems, table.Rows.Cast<DataRow>().Select(r => (string)r["Status"]));
        }

        /// <summary>
        /// The root carries no Authority Information Access extension, so no OCSP URL can be read
        /// from it after conversion to a BouncyCastle certificate.
        /// </summary>
        [Fact]
        public void OcspClient_GivesNoUrlsForACertificateWithoutAia() =>
            Assert.Empty(OcspClient.GetAuthorityInformationAccessOcspUrl((Org.BouncyCastle.X509.X509Certificate)Static("CValidator", "Cer_MS2BC", pki.Id.Root)));
    }
}
