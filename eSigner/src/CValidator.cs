/*
 * Checks an X.509 certificate and its chain and collects each problem as a row of a two-column
 * table holding a certificate name and a status message. The chain comes from the Windows
 * X509Chain builder. Each element is converted to a BouncyCastle certificate by re-parsing its DER
 * bytes, then checked for its validity period and for revocation. Revocation uses a downloaded CRL
 * when one is signed by the next chain element, and otherwise falls back to OCSP.
 * CehckCertificateForm shows any rows in a dialog and turns the user's answer into a bool.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace eSigner
{
    class CValidator
    {
        /// <summary>
        /// Converts by DER-encoding the BouncyCastle certificate and loading those bytes into a new
        /// .NET certificate object.
        /// </summary>
        public static X509Certificate2 Cer_BC2MS(X509Certificate cer)
        {
            byte[] cerData = cer.GetEncoded();
            X509Certificate2 cert = new X509Certificate2(cerData);
            return cert;
        }

        /// <summary>
        /// Parses the .NET certificate's raw DER bytes as one ASN.1 object and wraps the resulting
        /// structure as a BouncyCastle certificate.
        /// </summary>
        public static X509Certificate Cer_MS2BC(X509Certificate2 cer)
        {
            byte[] cerData = cer.RawData;
            System.IO.MemoryStream ms = new System.IO.MemoryStream(cerData);

            Asn1InputStream aIn = new Asn1InputStream(ms);

            X509CertificateStructure cert = X509CertificateStructure.GetInstance(aIn.ReadObject());
            return new X509Certificate(cert);
        }

        /// <summary>
        /// Walks every CRL distribution point, and for each one tagged 0 it downloads and parses a
        /// CRL. A later point overwrites an earlier one, so the last CRL parsed is returned. Any
        /// exception ends the walk and returns what was parsed so far, or null; this includes a
        /// certificate without the extension, where the octet string is null.
        /// </summary>
        public static X509Crl GetCRLFromCertificate(X509Certificate cert)
        {
            X509Crl crl = null;

            try
            {
                Asn1OctetString asn1Crl = cert.GetExtensionValue(X509Extensions.CrlDistributionPoints);
                Asn1InputStream ins = new Asn1InputStream(asn1Crl.GetOctets());

                Asn1Sequence distributionPoints = (Asn1Sequence)ins.ReadObject();

                for (int i = 0; i < distributionPoints.Size; i++)
                {
                    Asn1Sequence distributionPoint = (Asn1Sequence)distributionPoints.GetObjectAt(i);

                    for (int j = 0; j < distributionPoint.Size; j++)
                    {
                        Asn1TaggedObject tagobj = (Asn1TaggedObject)distributionPoint.GetObjectAt(j);
                        if (tagobj.TagNo == 0)
                        {
                            // The tag-0 field is read as an implicitly tagged sequence of general
                            // names. Only its first name is used, and its raw octets are decoded
                            // as UTF-8 to form the download address.
                            Asn1Sequence asn1Sequence = Asn1Sequence.GetInstance((Asn1TaggedObject)tagobj.GetObject(), false);
                            DerTaggedObject t0 = (DerTaggedObject)asn1Sequence.GetObjectAt(0);
                            Asn1OctetString uri = Asn1OctetString.GetInstance(t0, false);

                            byte[] uriBytes = uri.GetOctets(); 
                            string url = System.Text.Encoding.UTF8.GetString(uriBytes);
                            System.Net.WebClient webClient = new System.Net.WebClient();
                            byte[] crlBytes = webClient.DownloadData(new Uri(url));

                            X509CrlParser parser = new X509CrlParser();
                            crl = parser.ReadCrl(crlBytes);
                        }
                    }
                }
            }
            catch
            {
            }
            return crl;
        }

        /// <summary>
        /// Local clock time, which is why every certificate and CRL time is converted with
        /// ToLocalTime before comparing.
        /// </summary>
        public static DateTime UniTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// True only while now lies in the inclusive range from ThisUpdate to NextUpdate. A CRL
        /// without NextUpdate throws on Value and yields false.
        /// </summary>
        public static bool IsCRLFresh(X509Crl crl)
        {
            try
            {
                if (UniTime() >= crl.ThisUpdate.ToLocalTime() && UniTime() <= crl.NextUpdate.Value.ToLocalTime())
                    return true;
                return false;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Treats the element at index + 1 as the issuer of the element at index, so the last
        /// element always gets false. True needs an equivalent issuer DN and a signature that
        /// verifies; Verify throws on failure, which becomes false.
        /// </summary>
        private static bool IsCRLIssuedBy(X509Crl crl, X509Chain chain, int index)
        {
            if (index + 1 >= chain.ChainElements.Count)
                return false;
            try
            {
                Org.BouncyCastle.X509.X509Certificate issuer = Cer_MS2BC(chain.ChainElements[index + 1].Certificate);
                if (!crl.IssuerDN.Equivalent(issuer.SubjectDN))
                    return false;
                crl.Verify(issuer.GetPublicKey());
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsCertificateRevoked(X509Crl crl, Org.BouncyCastle.X509.X509Certificate cert)
        {
            if (crl.IsRevoked(cert))
                return true;
            return false;
        }

        /// <summary>
        /// Both validity bounds are inclusive.
        /// </summary>
        public static bool IsCertificateFresh(Org.BouncyCastle.X509.X509Certificate cert)
        {
            if (UniTime() >= cert.NotBefore.ToLocalTime() && UniTime() <= cert.NotAfter.ToLocalTime())
                return true;
            return false;
        }

        // Serifkat dogru zincirle qurulmuwsa bosh qayidir
        public static string CheckCertificateChain(X509Certificate2 cer)
        {
            // Starting empty means an empty chain, or an exception thrown before any mismatch,
            // returns an empty string.
            string res = "";
             try
            {
                X509Chain chain = new X509Chain();
                chain.Build(cer);
                // For element i, the inner loop looks for any chain element whose Subject equals
                // i's Issuer. A match clears res and stops the scan. Otherwise res ends as i's
                // issuer name, which is returned at once. A self-signed root matches itself, so a
                // leaf, intermediate and root chain yields an empty string.
                for (int i = 0; i <= chain.ChainElements.Count - 1; i++)
                {
                    for (int j = 0; j <= chain.ChainElements.Count - 1; j++)
                    {
                        if (chain.ChainElements[i].Certificate.Issuer == chain.ChainElements[j].Certificate.Subject)
                        {
                            res = "";
                            break;
                        }
                        else
                        {
                            res = chain.ChainElements[i].Certificate.Issuer;
                        }
                    }
                    if (res != "")
                        return res;
                }
            }
            catch
            {}
            return res;
        }

        /// <summary>
        /// Returns true without showing a dialog when no problems are found. Otherwise it returns
        /// true only if the dialog closes with Yes. The mode value is passed through to the dialog
        /// unchanged.
        /// </summary>
        public static bool CehckCertificateForm(X509Certificate2 cer, int mode)
        {
            bool res= true;
            System.Data.DataTable problems = CheckCertificateCompletely(cer);
            if (problems.Rows.Count > 0)
            {
                ProtocolForm frm = new ProtocolForm(Program.main, problems, mode);
                DialogResult answer = frm.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                frm.Dispose();
                if (answer == DialogResult.Yes)
                {
                    res = true;
                }
                else
                {
                    res = false;
                }
            }
            return res;
        }

        public static System.Data.DataTable CheckCertificateCompletely(X509Certificate2 cer)
        {
            System.Data.DataTable problems = new System.Data.DataTable();
            problems.Columns.Add("Sertifikat",typeof(string));
            problems.Columns.Add("Status",typeof(string));

            // This row, if any, comes before all the per-element rows.
            string missingIssuer = CheckCertificateChain(cer);
            if (missingIssuer != "")
            {
                problems.Rows.Add(missingIssuer, "Sertifikat zəncirində xəta baş verdi");
            }
            
            X509Chain chain = new X509Chain();
            chain.Build(cer);

            for (int j = 0; j <= chain.ChainElements.Count -1 ; j++)
            {
                Org.BouncyCastle.X509.X509Certificate certBC = Cer_MS2BC(chain.ChainElements[j].Certificate);
                if (!IsCertificateFresh(certBC))
                {
                    problems.Rows.Add(certBC.SubjectDN.ToString(), "Sertifikatın istifadə müddəti bitmişdir");
                }
                // A CRL is fetched for every element, but it is dropped unless the next chain
                // element issued and signed it, so the last element never keeps one.
                Org.BouncyCastle.X509.X509Crl crl = GetCRLFromCertificate(Cer_MS2BC(chain.ChainElements[j].Certificate));
                if (crl != null && !IsCRLIssuedBy(crl, chain, j))
                {
                    crl = null;
                }
                // Certificates whose subject and issuer strings match are treated as self-issued
                // and get no revocation check.
                if (certBC.SubjectDN.ToString() != certBC.IssuerDN.ToString())
                {
                    if (crl != null)
                    {
                        if (!IsCRLFresh(crl))
                        {
                            problems.Rows.Add(certBC.SubjectDN.ToString(), "Sertifikatın GÇŞ-nin istifadə müddəti bitmişdir");
                        }
                        if (IsCertificateRevoked(crl, certBC))
                        {
                            problems.Rows.Add(certBC.SubjectDN.ToString(), "Sertifikatın ləğv olunmuşdur");
                        }
                    }
                    else if (OcspClient.GetAuthorityInformationAccessOcspUrl(certBC).Count > 0 && OcspClient.GetAuthorityInformationAccessOcspUrl(certBC)[0] != "")
                    {
                        // OCSP is reached only when no verified CRL exists and the first OCSP
                        // address is non-empty. Any status other than Good is recorded as revoked.
                        if (OcspClient.GetCertificateStatus(certBC) != CertificateStatus.Good)
                        {
                            problems.Rows.Add(certBC.SubjectDN.ToString(), "Sertifikatın ləğv olunmuşdur");
                        }
                    }
                    else
                    {
                        // A row is also added when neither a verified CRL nor an OCSP address is
                        // available.
                        problems.Rows.Add(certBC.SubjectDN.ToString(), "Sertifikat üçün olan GÇŞ və ya OCSP tapılmadı");
                    }
                }
            }
            return problems;
        }
    }
}
