/*
 * Adapts the DorreTor EDoc object to IEdocLibrary by passing each call straight through, so all
 * calls on one instance work on the same container.
 */
using System.Collections.Generic;
using OnlineSignerLocal.Core.Interfaces;
using DorreTor.eDocLib;

namespace OnlineSignerLocal.Core.Logics
{
    public class EdocLibrary : IEdocLibrary
    {
        /// <summary>
        /// One container per instance; opening it or adding files changes what later Sign, GetFiles
        /// and VerifyAll calls see.
        /// </summary>
        private readonly EDoc edoc;

        public EdocLibrary()
        {
            edoc = new EDoc(new OpenXMLFileProvider());
        }

        public bool AddFile(byte[] file, string fileName)
        {
            return edoc.AddFile(file, fileName);
        }

        public byte[] GetEdocBytes()
        {
            return edoc.GetEdocBytes();
        }

        public List<SignedFiles> GetFiles()
        {
            return edoc.GetFiles();
        }

        public List<EdocSignatureSection> GetSignatures()
        {
            return edoc.GetSignatures();
        }

        public void Open(byte[] edocFile)
        {
            edoc.Open(edocFile);
        }

        /// <summary>
        /// A null timestamp URL is passed through unchanged; EdocManager pairs it with the Basic
        /// level.
        /// </summary>
        public ActionResult Sign(SignatureOptions sigOptions, SignatureProperties sigProps, string timeStampUrl = null)
        {
            return edoc.Sign(sigOptions, sigProps, timeStampUrl);
        }

        public VerificationResultEDoc VerifyAll()
        {
            return edoc.VerifyAll();
        }

        public EdocSignatureSection GetSignature(string sigId)
        {
            return edoc.GetSignature(sigId);
        }
    }
}
