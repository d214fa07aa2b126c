// Stand-in for the certificate authority and its time-stamp and OCSP services: issues and installs the
// test identity, then serves until killed. Usage: TestPki.exe [port]
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace TestPki
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var id = Pki.Issue();
            using (var server = new PkiServer(id, args.Length > 0 ? int.Parse(args[0]) : 8090))
            {
                Console.WriteLine("TSA:  " + server.TsaUrl);
                Console.WriteLine("OCSP: " + server.OcspUrl);
                Console.WriteLine("Root:           " + id.Root.Subject + " " + id.Root.Thumbprint + " SKI " + ((X509SubjectKeyIdentifierExtension)id.Root.Extensions["2.5.29.14"]).SubjectKeyIdentifier.ToLower());
                Console.WriteLine("Signing:        " + id.Signing.Subject + " serial " + id.Signing.SerialNumber);
                Console.WriteLine("Authentication: " + id.Authentication.Subject + " serial " + id.Authentication.SerialNumber);
                new ManualResetEvent(false).WaitOne();
            }
        }
    }
}
