/*
 * Holds a user name and password pair as a value type, plus one shared static string.
 */
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1;

namespace eSigner
{
    struct Msg
    {
        public static string msg1 = "sdfsfsdf";
        public string usr;
        public string pass;
    }
}
