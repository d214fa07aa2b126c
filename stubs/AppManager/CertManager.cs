// Stand-in for the maker's AppManager library (not served): keeps the CA certificates the program lists,
// adds each one missing from its store from its file, and checks that every one is in its store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace AppManager
{
    public static class CertManager
    {
        private static readonly Dictionary<string, Certbase> _certBases = new Dictionary<string, Certbase>();

        public static void AddCertBases(Dictionary<string, Certbase> certBases)
        {
            foreach (var item in certBases)
            {
                _certBases[item.Key] = item.Value;
            }
        }

        public static CertVerifyResult CheckCertificateBases()
        {
            return _certBases.Values.All(Check) ? CertVerifyResult.Success : CertVerifyResult.Fail;
        }

        private static bool Check(Certbase certBase)
        {
            var store = new X509Store(certBase.StoreName, certBase.StoreLocation);
            try
            {
                store.Open(OpenFlags.ReadWrite);

                if (store.Certificates.Find(X509FindType.FindBySubjectName, certBase.SubjectName, false).Count > 0)
                {
                    return true;
                }

                var fileName = Environment.ExpandEnvironmentVariables(certBase.FileName);
                if (!File.Exists(fileName))
                {
                    return false;
                }

                var certificate = new X509Certificate2(fileName);
                if (certificate.GetNameInfo(X509NameType.SimpleName, false) != certBase.SubjectName)
                {
                    return false;
                }

                store.Add(certificate);
                return store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false).Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                store.Close();
            }
        }
    }

    /// <summary>
    /// One CA certificate: its subject name, the file it is added from, and the store it belongs in.
    /// </summary>
    public class Certbase
    {
        public Certbase(string subjectName, string fileName, string storeName, string storeLocation)
        {
            SubjectName = subjectName;
            FileName = fileName;
            StoreName = (StoreName)Enum.Parse(typeof(StoreName), storeName, true);
            StoreLocation = (StoreLocation)Enum.Parse(typeof(StoreLocation), storeLocation, true);
        }

        public string SubjectName { get; }

        public string FileName { get; }

        public StoreName StoreName { get; }

        public StoreLocation StoreLocation { get; }
    }

    public enum CertVerifyResult
    {
        Success,
        Fail
    }
}
