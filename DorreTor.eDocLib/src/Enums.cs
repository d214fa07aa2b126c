namespace DorreTor.eDocLib
{
    /// <summary>
    /// Outcome of an action. The member names are also resource and image keys of the callers.
    /// </summary>
    public enum ActionStatus
    {
        Success,
        Warning,
        Fail,
        Unknown,
        UserAction
    }

    /// <summary>
    /// Basic: XML signature only; Timestamped: plus an RFC 3161 time-stamp over the signature
    /// value; Verified: plus the signer certificate's OCSP response fetched at signing.
    /// </summary>
    public enum SignatureLevel
    {
        Basic = 0,
        Timestamped = 1,
        Verified = 2
    }

    /// <summary>
    /// Steps of signing and verification; the texts are the resource keys "action_" + name.
    /// </summary>
    public enum EDocActions
    {
        CreateSignatureFromTemplateFile,
        CertificateChecking,
        CertificateChainChecking,
        CertificateOnlineCheckByOCSP,
        DocumentDigestCalculation,
        SignatureValueCalculation,
        TimeStampRequest,
        SignatureValueChecking,
        DocumentDigestChecking,
        SignatureTimeValueChecking,
        SignatureVerification,
        MetadataChecking
    }

    /// <summary>
    /// Message identifiers; the texts are the resource keys of the same name.
    /// </summary>
    public enum EDocMessages
    {
        OK,
        NotEDoc,
        CouldntAddFile,
        DocumentSigned,
        FileNotFound,
        EMU_Template_Missing,
        EMU_Template_Bad,
        InvalidPropertyValue,
        NoSignatures,
        CertUsageCheckError,
        PrivateKeyMissing,
        CertChainFail,
        RootCertNotCorrect,
        CertChainFail_2,
        CertValidationError,
        Incorrect_OCSP_URL,
        OCSPError,
        CertificateRevoked,
        CertificateNotFound,
        SigningError,
        TSA_URL_Missing,
        TSAError,
        USER_ABORTED_TSA,
        SignatureValueInvalid,
        DigestMismatch,
        PartNotSigned,
        TimeStampNotFound,
        TimeStampDataVerificationError,
        SignatureTimeValueVerificationSuccess,
        VerificationFailed
    }
}
