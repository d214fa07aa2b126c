// Stand-in for the certificate authority: issues a test identity (root, signing, authentication and
// TSA certificates), keeps it under ~/.testpki and installs it into the user's certificate stores.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;

namespace TestPki
{
    public static class Pki
    {
        private const string RootSubject = "CN=TestPki CA, O=TestPki";
        public const string PersonSubject = "CN=Test Person, SERIALNUMBER=TP0000001, O=TestPki, C=AZ";
        public const string SignPolicyOid = "1.3.6.1.4.1.311.10.3.12";
        private const string ClientAuthOid = "1.3.6.1.5.5.7.3.2";
        private const string TimeStampingOid = "1.3.6.1.5.5.7.3.8";
        private const string OcspUrl = "http://127.0.0.1:8090/ocsp";
        internal static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".testpki");
        private const string Password = "testpki";
        private static readonly string IdentityFolder = Path.Combine(Folder, "identity");
        private static readonly string[] Names = { "root", "signing", "authentication", "tsa" };
        private static readonly SecureRandom Random = new SecureRandom();
        private static readonly object Sync = new object();

        /// <summary>Makes the identity once (then reloads it from ~/.testpki) and installs it.</summary>
        public static TestIdentity Issue()
        {
            lock (Sync)
            {
                if (!Directory.Exists(IdentityFolder))
                {
                    Create();
                }
                var c = Names.Select(n => Load(File.ReadAllBytes(Path.Combine(IdentityFolder, n + ".pfx")))).ToArray();
                var id = new TestIdentity { Root = c[0], Signing = c[1], Authentication = c[2], Tsa = c[3] };
                Install(id);
                return id;
            }
        }

        /// <summary>A certificate with a new key, signed by the issuer (self-signed when null); a CA when the usage has KeyCertSign.</summary>
        public static X509Certificate2 CreateCertificate(string subject, X509Certificate2 issuer, X509KeyUsageFlags usage, params string[] extendedKeyUsages)
        {
            return Load(CreatePfx(subject, issuer, usage, extendedKeyUsages, NewSerial()));
        }

        internal static AsymmetricKeyParameter PrivateKey(X509Certificate2 cert)
        {
            return DotNetUtilities.GetKeyPair(cert.PrivateKey).Private;
        }

        private static void Create()
        {
            var folder = Path.Combine(Folder, "new-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The root's key comes from a fixed seed, so its Subject Key Identifier (the key of the Host's
            // SupportedSignFormatsConfiguration) is the same on every machine.
            var rootKeyRandom = SecureRandom.GetInstance("SHA256PRNG", false);
            rootKeyRandom.SetSeed(System.Text.Encoding.ASCII.GetBytes(RootSubject));
            var rootPfx = CreatePfx(RootSubject, null, X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, new string[0], NewSerial(), rootKeyRandom);
            var root = Load(rootPfx);
            File.WriteAllBytes(Path.Combine(folder, "root.cer"), root.RawData);
            // EDocManager's neighbours: 16 digits kept, digit 16 is 0, an 11-digit counter; signing = authentication + 1.
            var master = NewSerial().Substring(0, 16);
            var counter = (long)(Random.NextDouble() * 0xFFFFFFFF00) + 0x100;
            var pfx = new[]
            {
                rootPfx,
                CreatePfx(PersonSubject, root, X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation, new[] { SignPolicyOid }, master + "0" + (counter + 1).ToString("X11")),
                CreatePfx(PersonSubject, root, X509KeyUsageFlags.DigitalSignature, new[] { ClientAuthOid }, master + "0" + counter.ToString("X11")),
                CreatePfx("CN=TestPki TSA, O=TestPki", root, X509KeyUsageFlags.DigitalSignature, new[] { TimeStampingOid }, NewSerial())
            };
            for (var i = 0; i < Names.Length; i++)
            {
                File.WriteAllBytes(Path.Combine(folder, Names[i] + ".pfx"), pfx[i]);
            }
            // The move is atomic: when another process was first, its identity is the one.
            try
            {
                Directory.Move(folder, IdentityFolder);
            }
            catch (IOException)
            {
                Directory.Delete(folder, true);
            }
        }

        private static byte[] CreatePfx(string subject, X509Certificate2 issuer, X509KeyUsageFlags usage, string[] extendedKeyUsages, string serial, SecureRandom keyRandom = null)
        {
            var keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(keyRandom ?? Random, 2048));
            AsymmetricCipherKeyPair keys;
            do
            {
                keys = keyGenerator.GenerateKeyPair();
            }
            while (!FillsLength((RsaPrivateCrtKeyParameters)keys.Private));
            var issuerCert = issuer == null ? null : DotNetUtilities.FromX509Certificate(issuer);
            var ca = (usage & X509KeyUsageFlags.KeyCertSign) != 0;
            var g = new X509V3CertificateGenerator();
            g.SetSerialNumber(new BigInteger(serial, 16));
            // Reversed, so that X509Certificate2.Subject reads as written.
            g.SetSubjectDN(new X509Name(true, subject));
            g.SetIssuerDN(issuerCert?.SubjectDN ?? new X509Name(true, subject));
            g.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            g.SetNotAfter(DateTime.UtcNow.AddYears(10));
            g.SetPublicKey(keys.Public);
            g.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(ca));
            // X509KeyUsageFlags has the same bit values as the KeyUsage extension.
            g.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage((int)usage));
            g.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(keys.Public));
            if (issuerCert != null)
            {
                g.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, new AuthorityKeyIdentifierStructure(issuerCert));
            }
            if (extendedKeyUsages.Length > 0)
            {
                // RFC 3161 wants the TSA's timeStamping usage critical.
                g.AddExtension(X509Extensions.ExtendedKeyUsage, extendedKeyUsages.Contains(TimeStampingOid),
                    new ExtendedKeyUsage(extendedKeyUsages.Select(o => new Org.BouncyCastle.Asn1.DerObjectIdentifier(o)).ToList()));
            }
            if (!ca)
            {
                g.AddExtension(X509Extensions.AuthorityInfoAccess, false, new AuthorityInformationAccess(
                    new AccessDescription(AccessDescription.IdADOcsp, new GeneralName(GeneralName.UniformResourceIdentifier, OcspUrl))));
            }
            var cert = g.Generate(new Asn1SignatureFactory("SHA256WithRSA", issuer == null ? keys.Private : PrivateKey(issuer), Random));
            // BouncyCastle's PKCS#12 defaults (3DES/SHA1) are the legacy form Mono reads.
            var store = new Pkcs12StoreBuilder().SetUseDerEncoding(true).Build();
            store.SetKeyEntry("key", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
            using (var ms = new MemoryStream())
            {
                store.Save(ms, Password.ToCharArray(), Random);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Under Mono a certificate taken from a store gets its key through BoringSSL, as DER whose private parts
        /// are padded to the modulus length (D) or half of it; BoringSSL refuses the non-minimal INTEGER a zero
        /// byte of padding makes, and the certificate shows no private key. So each part must fill its length.
        /// </summary>
        private static bool FillsLength(RsaPrivateCrtKeyParameters key)
        {
            var bytes = (key.Modulus.BitLength + 7) / 8;
            var half = (bytes + 1) / 2;
            return key.Exponent.BitLength > (bytes - 1) * 8
                && new[] { key.P, key.Q, key.DP, key.DQ, key.QInv }.All(v => v.BitLength > (half - 1) * 8);
        }

        private static void Install(TestIdentity id)
        {
            // Mono keeps "My" (StoreName.My) and "MY" (new X509Store()) apart; it files Root under Trust, which X509Chain trusts.
            foreach (var name in new[] { "My", "MY" })
            {
                Add(name, id.Signing, id.Authentication);
            }
            Add(StoreName.Root.ToString(), id.Root);
            // Mono's newer chain code (a validOnly Find) reads trusted roots from a second store of its own.
            var manager = Type.GetType("Mono.Security.X509.X509StoreManager, Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            if (manager != null)
            {
                var stores = manager.GetProperty("NewCurrentUser").GetValue(null);
                var trusted = stores.GetType().GetProperty("TrustedRoot").GetValue(stores);
                var root = Activator.CreateInstance(manager.Assembly.GetType("Mono.Security.X509.X509Certificate"), id.Root.RawData);
                // An earlier identity's root is filed under the same name, which Import would not overwrite.
                foreach (var old in ((System.Collections.IEnumerable)trusted.GetType().GetProperty("Certificates").GetValue(trusted)).Cast<object>().ToList())
                {
                    if (old.GetType().GetProperty("SubjectName").GetValue(old).ToString().Contains("TestPki CA") &&
                        !((byte[])old.GetType().GetProperty("RawData").GetValue(old)).SequenceEqual(id.Root.RawData))
                    {
                        trusted.GetType().GetMethod("Remove", new[] { root.GetType() }).Invoke(trusted, new[] { old });
                    }
                }
                trusted.GetType().GetMethod("Import", new[] { root.GetType() }).Invoke(trusted, new[] { root });
            }
        }

        private static void Add(string storeName, params X509Certificate2[] certs)
        {
            using (var store = new X509Store(storeName, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                // Certificates of an earlier identity would be picked up with no OCSP answer for them.
                foreach (var old in store.Certificates.Find(X509FindType.FindByIssuerDistinguishedName, RootSubject, false))
                {
                    if (!certs.Any(c => c.Thumbprint == old.Thumbprint))
                    {
                        store.Remove(old);
                    }
                }
                foreach (var cert in certs)
                {
                    store.Add(cert);
                    if (cert.HasPrivateKey)
                    {
                        // Mono finds a stored certificate's key in its keypair store under the hash of the
                        // to-be-signed part (SHA-256, the hash these certificates are signed with).
                        var container = BitConverter.ToString(DigestUtilities.CalculateDigest("SHA256", DotNetUtilities.FromX509Certificate(cert).GetTbsCertificate())).Replace("-", "");
                        using (var rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = container }))
                        {
                            // Import first: persisting an empty container would save a fresh random key.
                            rsa.ImportParameters(((RSA)cert.PrivateKey).ExportParameters(true));
                            rsa.PersistKeyInCsp = true;
                        }
                    }
                }
            }
        }

        private static X509Certificate2 Load(byte[] pfx)
        {
            // Windows keeps a stored certificate's key only with PersistKeySet; Mono would file it under a random name.
            var persist = Type.GetType("Mono.Runtime") == null ? X509KeyStorageFlags.PersistKeySet : 0;
            return new X509Certificate2(pfx, Password, X509KeyStorageFlags.Exportable | persist);
        }

        private static string NewSerial()
        {
            // 28 hex digits whose first is 1-7, so the DER integer needs no leading zero byte.
            var bytes = new byte[14];
            Random.NextBytes(bytes);
            bytes[0] = (byte)(0x10 + bytes[0] % 0x70);
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
