using System;
using System.Security.Cryptography.X509Certificates;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// A file held in the container (part /EDoc/Documents/Name).
    /// </summary>
    public class FileSection
    {
        internal FileSection(string name, byte[] data, string reference)
        {
            Name = name;
            Data = data;
            Reference = reference;
        }

        public string Name { get; }

        public long Size => Data.Length;

        /// <summary>
        /// The path the file was added from; null for a file read from a container.
        /// </summary>
        public string Reference { get; }

        internal byte[] Data { get; }
    }

    /// <summary>
    /// A container file with its bytes.
    /// </summary>
    public class SignedFiles : FileSection
    {
        internal SignedFiles(string name, byte[] data, string reference)
            : base(name, data, reference)
        {
        }

        public byte[] Bytes => Data;
    }

    public class TimeStampInfo
    {
        internal TimeStampInfo(DateTime time)
        {
            Time = time;
        }

        /// <summary>
        /// The time-stamp's time in UTC.
        /// </summary>
        public DateTime Time { get; }
    }

    /// <summary>
    /// A signature held in the container (part /EDoc/Signatures/Id.xml).
    /// </summary>
    public class SignatureSection
    {
        internal SignatureSection()
        {
        }

        public string Id { get; internal set; }

        /// <summary>
        /// The signer's name from the signing certificate.
        /// </summary>
        public string Name => SigningCertificate.GetNameInfo(X509NameType.SimpleName, false);

        public X509Certificate2 SigningCertificate { get; internal set; }

        /// <summary>
        /// The signing time the signer's computer claimed, in local time.
        /// </summary>
        public DateTime SigningTime { get; internal set; }

        /// <summary>
        /// Null when the signature has no time-stamp.
        /// </summary>
        public TimeStampInfo TimeStamp { get; internal set; }

        /// <summary>
        /// Null until the document is verified.
        /// </summary>
        public ActionResult VerificationReport { get; internal set; }

        public SignatureOptions SigOptions { get; internal set; }

        internal byte[] Xml { get; set; }
    }

    public class EdocSignatureSection : SignatureSection
    {
        internal EdocSignatureSection()
        {
        }
    }
}
