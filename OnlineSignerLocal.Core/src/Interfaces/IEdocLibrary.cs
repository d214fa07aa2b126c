/*
 * Declares the container operations that EdocManager uses, so a substitute can be injected;
 * EdocManager opens or adds files before it signs, verifies or lists them.
 */
using DorreTor.eDocLib;
using System.Collections.Generic;

namespace OnlineSignerLocal.Core.Interfaces
{
    public interface IEdocLibrary
    {
        bool AddFile(byte[] file, string fileName);

        byte[] GetEdocBytes();

        List<SignedFiles> GetFiles();

        EdocSignatureSection GetSignature(string sigId);

        List<EdocSignatureSection> GetSignatures();

        void Open(byte[] edocFile);

        ActionResult Sign(SignatureOptions sigOptions, SignatureProperties sigProps, string timeStampUrl = null);

        VerificationResultEDoc VerifyAll();
    }
}
