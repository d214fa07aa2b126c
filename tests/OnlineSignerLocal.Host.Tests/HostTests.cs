/*
 * End-to-end tests of the local signing host. HostFixture starts hosting on the test config's
 * address with a TestPki identity and gives tests an HttpClient bound to the port that actually
 * opened. Tests post JSON to the signer routes and read the envelope's output or error: signing
 * two files, verifying, listing files, formats, TSA clients and certificates. Others check error
 * codes for bad input, a busy service and bytes that are not an edoc. Two tests call the startup
 * managers directly, reading their console output and clicking the update question box.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AppManager;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OnlineSignerLocal.Common.Helpers;
using OnlineSignerLocal.Host;
using OnlineSignerLocal.Host.Helpers;
using OnlineSignerLocal.Service.Services.Signer;
using TestPki;
using Xunit;

namespace OnlineSignerLocal.Host.Tests
{
    /// <summary>
    /// The host as Program.Main starts it, on the test config's Url and Port, with TestPki issued and serving.
    /// </summary>
    public sealed class HostFixture : IDisposable
    {
        /// <summary>
        /// Issued before the constructor body runs, so the PKI server and the signing routes use
        /// this same identity.
        /// </summary>
        public readonly TestIdentity Id = Pki.Issue();
        public readonly HttpClient Client;
        private readonly PkiServer _pki;

        public HostFixture()
        {
            try
            {
                _pki = new PkiServer(Id);
            }
            catch (Exception)
            {
                // Another TestPki process already serves this identity on the port.
            }

            // The application version is set from the host assembly before hosting starts.
            AssemblyManager.SetVersion(typeof(HostStartup).Assembly.GetName().Version);
            var url = ConfigHelper.Instance.GetAppSetting("HostConfiguration", "Url");
            var port = int.Parse(ConfigHelper.Instance.GetAppSetting("HostConfiguration", "Port"));
            // Mono's WCF can lose the first accept's async result (about one open in six, NullReferenceException);
            // the failed listener keeps its port, so the next port is tried.
            var attempt = 0;
            while (true)
            {
                try
                {
                    HostStartup.StartHosting(url, (port + attempt).ToString());
                    break;
                }
                catch (AggregateException) when (++attempt < 5)
                {
                }
            }
            // Uses port + attempt, the port hosting started on, with a trailing slash so relative
            // routes append to it.
            Client = new HttpClient { BaseAddress = new Uri(url + ":" + (port + attempt) + "/") };
        }

        public void Dispose()
        {
            // Hosting stops first; _pki is null when construction failed, so the server is
            // disposed only if this fixture started it.
            HostStartup.StopHosting();
            _pki?.Dispose();
        }
    }

    public class HostTests : IClassFixture<HostFixture>
    {
        private const string Signer = "api/v1/signer/";
        private readonly HostFixture _host;

        public HostTests(HostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// This serial selects the certificate the host signs with.
        /// </summary>
        private string Serial => _host.Id.Signing.SerialNumber;

        /// <summary>
        /// A null input sends GET, otherwise POST with the object as UTF-8 JSON; .Result blocks on
        /// each async call, and every body, error replies included, is parsed as JSON.
        /// </summary>
        private (int status, JToken body) Send(string route, object input = null)
        {
            var response = input == null
                ? _host.Client.GetAsync(route).Result
                : _host.Client.PostAsync(route, new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json")).Result;
            return ((int)response.StatusCode, JToken.Parse(response.Content.ReadAsStringAsync().Result));
        }

        /// <summary>
        /// Property names serialize as name and rawData, and Json.NET writes the byte array as
        /// base64.
        /// </summary>
        private static object Doc(string name, string text) => new { name, rawData = Encoding.UTF8.GetBytes(text) };

        /// <summary>
        /// tsaClientName is sent as null unless given; the edoc comes back in output.edocFile and
        /// must be named with the .edoc extension.
        /// </summary>
        private byte[] Sign(string route, string tsaClientName = null)
        {
            var (status, body) = Send(Signer + route, new { signFormat = "Edoc", signCertificateSerialNumber = Serial, tsaClientName, files = new[] { Doc("a.txt", "first"), Doc("b.txt", "second") } });
            Assert.Equal(200, status);
            Assert.EndsWith(".edoc", (string)body["output"]["edocFile"]["name"]);
            // Casting the JToken to byte[] decodes its base64 string.
            return (byte[])body["output"]["edocFile"]["rawData"];
        }

        private JToken Verify(byte[] edoc)
        {
            var (status, body) = Send(Signer + "verify", new { signFormat = "Edoc", rawData = edoc });
            Assert.Equal(200, status);
            return body["output"]["result"];
        }

        [Fact]
        public void Start_InstallsCertificatesRegistersAndFindsVersionUpToDate()
        {
            // Console output goes to a synchronized writer because the managers may write from
            // other threads; finally restores it and the working directory.
            var output = new StringWriter();
            var console = Console.Out;
            var directory = Environment.CurrentDirectory;
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                // The config's FtpUrl is the update folder beside the program, relative as the README starts it.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                CertificateManager.Install();
                RegisterManager.SetAll();
                VersionManager.Check();
                // Polls up to 100 times at 100 ms, about ten seconds, until the version check
                // prints Current version.
                for (var i = 0; i < 100 && !output.ToString().Contains("Current version"); i++) Thread.Sleep(100);
            }
            finally
            {
                Console.SetOut(console);
                Environment.CurrentDirectory = directory;
            }

            Assert.Contains("Certificate Checker Result = Success", output.ToString());
            Assert.Contains("Version is up to date", output.ToString());
            // Read back through RegisterDb after SetAll stored it.
            Assert.Equal("OnlineSignerLocal.Host", RegisterDb.GetValue("AppId"));
        }

        [Fact]
        public void Start_AnUpdaterThatDoesNotStart_LeavesTheHostServing()
        {
            var work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(work, "update")).FullName, "version.v"), "9.9.9.9");
            var error = new StringWriter();
            var console = Console.Error;
            var directory = Environment.CurrentDirectory;
            Console.SetError(TextWriter.Synchronized(error));
            try
            {
                Environment.CurrentDirectory = work;
                // the question's form would leave Mono's timer thread with a Windows Forms context,
                // which stalls later requests on that thread
                WindowsFormsSynchronizationContext.AutoInstall = false;
                VersionManager.Check();
                // Yes to the new version's question; no updater lies beside the program
                for (var i = 0; i < 100 && !error.ToString().Contains("Win32Exception"); i++)
                {
                    // Message boxes are found by the type name MessageBoxForm and their private
                    // buttons field; Invoke clicks the first button on the box's own UI thread.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                        box.Invoke((Action)(() => ((Button[])box.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box))[0].PerformClick()));
                    Thread.Sleep(100);
                }
            }
            finally
            {
                Console.SetError(console);
                Environment.CurrentDirectory = directory;
                // AutoInstall is restored and the temporary folder deleted even if the check
                // throws.
                WindowsFormsSynchronizationContext.AutoInstall = true;
                Directory.Delete(work, true);
            }

            // The Win32Exception on the error output shows the updater did not start, and a 200
            // from the version route shows the host still serves.
            Assert.Contains("Win32Exception", error.ToString());
            Assert.Equal(200, Send("version").status);
        }

        [Fact]
        public void BaseSign_TwoFiles_GivesEdocWithOneUntimestampedSignature()
        {
            // Single asserts that the edoc holds exactly one signature.
            var signature = Verify(Sign("basesign"))["actionBase"].Single();

            Assert.Equal("Success", (string)signature["result"]["status"]);
            // basesign sends no tsaClientName, so the time step reports no time-stamp while the
            // signature still succeeds.
            Assert.Equal("The signature has no time-stamp.", (string)signature["action"].Single(a => (string)a["id"] == "SignatureTimeValueChecking")["result"]["message"]);
        }

        [Fact]
        public void FullSign_DefaultTsaClient_GivesTimestampedEdoc()
        {
            // The Default TSA client is answered by the fixture's PKI server, so the time step
            // reports a valid time-stamp.
            var result = Verify(Sign("fullsign", "Default"));

            Assert.Equal("Success", (string)result["allStatus"]);
            Assert.StartsWith("The time-stamp is valid", (string)result["actionBase"].Single()["action"].Single(a => (string)a["id"] == "SignatureTimeValueChecking")["result"]["message"]);
        }

        [Fact]
        public void Verify_MapsReportPerSignature()
        {
            var result = Verify(Sign("basesign"));

            Assert.Equal("Success", (string)result["allStatus"]);
            // The report's object for each signature is the signing certificate's subject.
            Assert.Equal(_host.Id.Signing.Subject, (string)result["actionBase"].Single()["object"]);
            Assert.Contains("CertificateChainChecking", result["actionBase"].Single()["action"].Select(a => (string)a["id"]));
        }

        [Fact]
        public void GetFiles_ReturnsTheSignedFiles()
        {
            var (status, body) = Send(Signer + "getfiles", new { signFormat = "Edoc", rawData = Sign("basesign") });

            Assert.Equal(200, status);
            Assert.Equal(new[] { "a.txt:first", "b.txt:second" }, body["output"]["files"].Select(f => (string)f["name"] + ":" + Encoding.UTF8.GetString((byte[])f["rawData"])));
        }

        [Theory]
        [InlineData(true, "[\"Edoc\"]")]
        [InlineData(false, "[]")]
        public void GetSupportedFormats_ByRootOfTheCertificate(bool known, string formats)
        {
            // A 28-character serial of ones matches no certificate and gets an empty list, while
            // the fixture's serial gets Edoc.
            var (status, body) = Send(Signer + "getsupportedformats?serialNumber=" + (known ? Serial : new string('1', 28)));

            Assert.Equal(200, status);
            Assert.Equal(formats, body["output"]["signFormats"].ToString(Formatting.None));
        }

        [Fact]
        public void ReadCertificatesFromStore_ListsSigningNotAuthenticationCertificate()
        {
            var (status, body) = Send(Signer + "readcertificatesfromstore");
            var serials = body["output"]["certificates"].Select(c => (string)c["serialNumber"]).ToList();

            Assert.Equal(200, status);
            Assert.Contains(Serial, serials);
            // The identity's signing serial must be listed and its authentication serial must not.
            Assert.DoesNotContain(_host.Id.Authentication.SerialNumber, serials);
        }

        [Theory]
        [InlineData(Signer + "signformats", "{\"signFormats\":[\"Edoc\"]}")]
        [InlineData(Signer + "tsaclients", "{\"tsaClients\":[\"Default\"]}")]
        [InlineData("version", "\"1.0.0.0\"")]
        [InlineData("hostversion", "\"1.0.0.0\"")]
        public void Lists_AndVersions(string route, string expected)
        {
            var (status, body) = Send(route);

            Assert.Equal(200, status);
            // Object replies are compared at their output, while the version routes reply with a
            // bare JSON string.
            Assert.Equal(expected, (body.Type == JTokenType.Object ? body["output"] : body).ToString(Formatting.None));
        }

        /// <summary>
        /// The first three cases fail input checks with statusCode 1. The last is a well-formed
        /// 28-character serial that no store holds, giving statusCode 2. All four answer HTTP 400.
        /// </summary>
        [Theory]
        [InlineData("Edoc", 27, "a.txt", 400, 1, "SignCertificateSerialNumber length must be 28.")]
        [InlineData("Edoc", 28, "", 400, 1, "Name must not be empty.")]
        [InlineData("Pdf", 28, "a.txt", 400, 1, "SignFormat not found.")]
        [InlineData("Edoc", 28, "a.txt", 400, 2, "Signing certificate or its authentication certificate was not found in the store.")]
        public void BaseSign_RejectsBadInput(string signFormat, int serialLength, string name, int status, int statusCode, string message)
        {
            var (actualStatus, body) = Send(Signer + "basesign", new { signFormat, signCertificateSerialNumber = new string('1', serialLength), files = new[] { Doc(name, "x") } });

            Assert.Equal(status, actualStatus);
            // The whole error object is compared as text, so field names, order and values must
            // all match.
            Assert.Equal($"{{\"httpStatusCode\":{status},\"statusCode\":{statusCode},\"message\":\"{message}\"}}", body["error"].ToString(Formatting.None));
        }

        [Theory]
        [InlineData("basesign")]
        [InlineData("readcertificatesfromstore")]
        public void Busy_AnswersInProgress(string route)
        {
            // IsInProcess is the service's shared busy flag; setting it makes both routes refuse,
            // and finally clears it so later tests are not refused.
            SignerService.Instance.IsInProcess = true;
            try
            {
                var (status, body) = Send(Signer + route, route == "basesign" ? new { signFormat = "Edoc", signCertificateSerialNumber = Serial, files = new[] { Doc("a.txt", "x") } } : null);

                Assert.Equal(400, status);
                Assert.Equal("Another operation is in progress. Try again later.", (string)body["error"]["message"]);
            }
            finally
            {
                SignerService.Instance.IsInProcess = false;
            }
        }

        [Theory]
        [InlineData("verify")]
        [InlineData("getfiles")]
        public void NotAnEdoc_GivesUnknownError(string route)
        {
            // Three bytes are not an edoc, and both routes answer 500 with statusCode 105.
            var (status, body) = Send(Signer + route, new { signFormat = "Edoc", rawData = new byte[] { 1, 2, 3 } });

            Assert.Equal(500, status);
            Assert.Equal(105, (int)body["error"]["statusCode"]);
            Assert.Equal("Unknown error occurred.", (string)body["error"]["message"]);
        }
    }
}
