// Stand-in for the certificate authority: the test identity it has issued (with private keys).
using System.Security.Cryptography.X509Certificates;

namespace TestPki
{
    public sealed class TestIdentity
    {
        public X509Certificate2 Root, Signing, Authentication, Tsa;
    }
}
