/*
 * Tests the signing wizard, verification progress, report, signature properties and certificate
 * view against a test PKI. SignatureFixture is made once for the class: it issues one
 * TestIdentity, starts a PkiServer for it and registers the server's TSA URL for the signing
 * certificate's issuer in EdocLibConfig, so every test shares that identity and server. Tests set
 * Globals.EDocument and Settings.Default before building a form, then wait through Pump until a
 * button or a count shows that the form's background work has ended.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DorreTor.Certificates.CertificateInfoView;
using DorreTor.eDoc.Properties;
using DorreTor.eDocLib;
using DorreTor.eDocLib.Configuration;
using TestPki;
using Xunit;

namespace DorreTor.eDoc.Tests
{
    public sealed class SignatureFixture : IDisposable
    {
        public readonly TestIdentity Id = Pki.Issue();
        public readonly PkiServer Server;

        public SignatureFixture()
        {
            // PkiServer.Start moves to a free port when 8090 is taken, so the registered authority
            // uses Server.TsaUrl and not a fixed address.
            Server = PkiServer.Start(Id);
            // The authority entry is added to the shared EdocLibConfig.Instance and is not removed
            // in Dispose.
            EdocLibConfig.Instance.Authorities.Add(new EDocLibAuthorityConfig(Id.Signing.Issuer, Server.TsaUrl));
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class SignatureTests : IClassFixture<SignatureFixture>
    {
        private readonly SignatureFixture m_Pki;

        public SignatureTests(SignatureFixture pki)
        {
            m_Pki = pki;
        }

        /// <summary>
        /// Searches every descendant by name; Single throws when the name is missing or repeated,
        /// so a renamed control fails the test.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The message loop runs in 10 ms steps until the condition holds, failing with "timed out"
        /// after 60 seconds. The condition is checked before DoEvents, so one that already holds
        /// returns at once.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // A signed document, opened from its bytes; tampered changes its file afterwards.
        private EDocument Signed(SignatureLevel level, bool tampered = false)
        {
            EDocument doc = new EDocument(new OpenXMLStorageProvider());
            doc.AddFile(Encoding.UTF8.GetBytes("first"), "a.txt");
            // Signing must succeed here with null as the second argument, outside any form.
            Assert.Equal(ActionStatus.Success, doc.Sign(new SignatureOptions { SigningCertificate = m_Pki.Id.Signing, Level = level }, null).Status);
            MemoryStream ms = new MemoryStream();
            // The bytes go into a new, growable MemoryStream, so Package.Open can rewrite a part
            // inside it.
            byte[] bytes = doc.GetEdocBytes();
            ms.Write(bytes, 0, bytes.Length);
            if (tampered)
            {
                // Replacing a.txt's part with two bytes changes the signed content but keeps the
                // signature, so verification must fail on the digest.
                using (Package p = Package.Open(ms, FileMode.Open, FileAccess.ReadWrite))
                using (Stream s = p.GetPart(new Uri("/EDoc/Documents/a.txt", UriKind.Relative)).GetStream(FileMode.Create))
                    s.Write(new byte[] { 1, 2 }, 0, 2);
            }
            EDocument opened = new EDocument(new OpenXMLStorageProvider());
            opened.Open(ms.ToArray());
            return opened;
        }

        [Theory]
        [InlineData(SignatureLevel.Basic, 2)]
        [InlineData(SignatureLevel.Timestamped, 3)]
        public void WizardSignsWithStoreCertificates(SignatureLevel level, int pages)
        {
            EDocument doc = new EDocument(new OpenXMLStorageProvider());
            doc.AddFile(Encoding.UTF8.GetBytes("first"), "a.txt");
            Globals.EDocument = doc;
            Settings.Default.LastSigType = Strings.SimpleSignature;
            Settings.Default.LastSigLevel = (int)level;
            // Certificates are chosen in advance by serial number; LastTsaCert takes the
            // authentication certificate's serial.
            Settings.Default.LastCert = m_Pki.Id.Signing.SerialNumber;
            Settings.Default.LastTsaCert = m_Pki.Id.Authentication.SerialNumber;
            using (frmSigningWizard wizard = new frmSigningWizard(new SignatureTypes { simpleSignatureAllowed = true }))
            {
                wizard.Show();
                Button next = Find<Button>(wizard, "btnNext");
                // Type page, signing certificate page, TSA certificate page unless Basic, then the review page.
                for (int page = 0; page < pages; page++)
                {
                    // Next may become enabled only after a page has loaded, so every click first
                    // waits for it.
                    Pump(() => next.Enabled);
                    next.PerformClick();
                }
                Find<Button>(wizard, "btnStart").PerformClick();
                // The end of signing is taken as one signature added and Next enabled again.
                Pump(() => doc.Signatures.Count == 1 && next.Enabled);
                Assert.Contains(Strings.Sign_result_Success, Find<Label>(wizard, "lblStatus").Text);
            }
            Assert.Equal(m_Pki.Id.Signing.Thumbprint, doc.Signatures[0].SigningCertificate.Thumbprint);
            // A time-stamp is expected for every level except Basic.
            Assert.Equal(level != SignatureLevel.Basic, doc.Signatures[0].TimeStamp != null);
        }

        [Fact]
        public void WizardSigningTouchesTheFormOnlyFromItsThread()
        {
            // Mono then throws, as Windows does under a debugger, when another thread uses a
            // control's handle.
            bool check = Control.CheckForIllegalCrossThreadCalls;
            // The flag is static and process-wide, so the old value is restored in finally.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                Ui.Run(() => WizardSignsWithStoreCertificates(SignatureLevel.Basic, 2));
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = check;
            }
            Assert.Empty(Ui.Dialogs);
        }

        [Theory]
        [InlineData(true, true, true, "rbBasic")]
        [InlineData(false, true, true, "rbTimestamped")]
        [InlineData(false, false, true, "rbVerified")]
        public void WizardOffersTheLevelsTheTypeAllows(bool basic, bool timestamped, bool verified, string chosen)
        {
            // Each row enables some levels and, with LastSigLevel 0, expects the lowest enabled
            // one to be checked: Basic, then Timestamped, then Verified.
            SignatureType type = new SignatureType { name = "T", basic_sig_allowed = basic, timestamped_sig_allowed = timestamped, verified_sig_allowed = verified };
            Settings.Default.LastSigType = "T";
            Settings.Default.LastSigLevel = 0;
            using (frmSigningWizard wizard = new frmSigningWizard(new SignatureTypes { customTypes = new[] { type } }))
            {
                Assert.Equal(basic, Find<RadioButton>(wizard, "rbBasic").Enabled);
                Assert.Equal(timestamped, Find<RadioButton>(wizard, "rbTimestamped").Enabled);
                Assert.True(Find<RadioButton>(wizard, chosen).Checked);
            }
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("Clerk", true)]
        public void WizardNextNeedsTheRequiredProperties(string role, bool enabled)
        {
            // A required Role without a default leaves Next disabled; the default "Clerk" fills it
            // and enables Next.
            SignatureType type = new SignatureType
            {
                name = "Approval",
                properties = new[] { new TemplateProperty { name = "Role", description = "Role", required = true, defaultValue = role } }
            };
            Settings.Default.LastSigType = "Approval";
            using (frmSigningWizard wizard = new frmSigningWizard(new SignatureTypes { customTypes = new[] { type } }))
                Assert.Equal(enabled, Find<Button>(wizard, "btnNext").Enabled);
        }

        [Theory]
        [InlineData(false, ActionStatus.Success)]
        [InlineData(true, ActionStatus.Fail)]
        public void VerificationProgressVerifiesAndListsSteps(bool tampered, ActionStatus expected)
        {
            Globals.EDocument = Signed(SignatureLevel.Basic, tampered);
            using (frmVerificationProgress frm = new frmVerificationProgress())
            {
                frm.Show();
                // btnReport becoming enabled marks the end of verification.
                Pump(() => Find<Button>(frm, "btnReport").Enabled);
                Assert.Equal(expected, Globals.EDocument.VerificationReport.Status);
                ListView steps = Find<ListView>(frm, "lvwSteps");
                // A tampered package must still list all seven steps; only the digest step and the
                // status label change.
                Assert.Equal(7, steps.Items.Count);
                // The digest row is found through the ActionStep in its Tag, and its third column
                // holds the result text.
                ListViewItem digest = steps.Items.Cast<ListViewItem>().Single(i => ((ActionStep)i.Tag).Action == EDocActions.DocumentDigestChecking);
                Assert.Equal(!tampered, digest.SubItems[2].Text == Strings.Step_result_Success);
                Assert.Equal(!tampered, Find<Label>(frm, "lblStatus").Text == Strings.frmVerificationProgress_PackageSuccessfullyVerified);
            }
        }

        [Fact]
        public void ReportShowsStepsAndSavesXml()
        {
            Globals.EDocument = Signed(SignatureLevel.Basic);
            // VerifyAll runs before the report form is built, so the form has a finished report to
            // show.
            Globals.EDocument.VerifyAll();
            string path = Path.GetTempFileName();
            using (frmReport rep = new frmReport())
            {
                TreeView tree = Find<TreeView>(rep, "treeViewReport");
                // The tree has one root with six children. The XML is read after the form is
                // disposed, and the file is deleted before the asserts, so a failure leaves no
                // temporary file.
                Assert.Equal(6, tree.Nodes.Cast<TreeNode>().Single().Nodes.Count);
                rep.SaveReport(path);
            }
            XElement root = XDocument.Load(path).Root;
            File.Delete(path);
            Assert.Equal("eDocVerification", root.Name.LocalName);
            Assert.Equal("Success", root.Element("result").Attribute("status").Value);
        }

        [Fact]
        public void SignaturePropertiesShowsItsRows()
        {
            // Timestamped gives the Timestamp row a value. It is compared with the token time in
            // local time, formatted with the current culture.
            Globals.EDocument = Signed(SignatureLevel.Timestamped);
            SignatureSection sig = Globals.EDocument.Signatures[0];
            using (frmSignatureProperties frm = new frmSignatureProperties(sig.Id))
            {
                ListViewItem[] rows = Find<ListView>(frm, "lvwProperties").Items.Cast<ListViewItem>().ToArray();
                Func<string, string> value = name => rows.First(r => r.Text == name).SubItems[1].Text;
                Assert.Equal(sig.Id, value(Strings.frmSignatureProperties_SignatureID));
                Assert.Equal("a.txt", value(Strings.frmSignatureProperties_SignedFile));
                Assert.Equal(sig.TimeStamp.Time.ToLocalTime().ToString(), value(Strings.Timestamp));
                // Only the certificate row has a Tag, and it must be the same object as the
                // signature's certificate.
                Assert.Same(sig.SigningCertificate, rows.Single(r => r.Tag != null).Tag);
                Assert.Contains(Strings.SigStatus_Unknown, Find<Label>(frm, "lblStatus").Text);
            }
        }

        [Fact]
        public void CertificateInfoViewNamesPurposesAndCriticalExtensions()
        {
            LocalizedCertificate signing = new CertificateInfoView(m_Pki.Id.Signing).ApplyLocalization();
            // AllValues lists the purposes shown for the signing certificate; the root is expected
            // to show only "All application policies".
            Assert.Equal(new[] { "Document Signing" }, signing.Purposes.AllValues);
            Assert.Equal("Test Person", signing.SubjectName.Value);
            Assert.Equal("TestPki CA", signing.IssuerName.Value);
            Assert.True(signing.AllAttributes.Single(a => a.Name == "Key Usage").IsCritical);
            Assert.Equal(new[] { "All application policies" }, new CertificateInfoView(m_Pki.Id.Root).ApplyLocalization().Purposes.AllValues);
        }
    }
}
