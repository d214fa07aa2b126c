/*
 * Declares status and document-type codes. CertificateStatus and ESignerDocumentType pin explicit
 * numbers, while EDocumentStatus values follow declaration order, starting at zero.
 */
namespace eSigner
{
    /// <summary>
    /// Sertifikat statusu
    /// </summary>
    public enum CertificateStatus
    {
        Good = 0,
        Revoked = 1,
        Unknown = 2
    }

    /// <summary>
    /// Sənədin statusu
    /// </summary>
    internal enum EDocumentStatus 
    {
        None,
        New,
        IsSigning,
        Verifing,
        VerifiedSuccessfully,
        VerifiedWithVarnings,
        VerifiedWithError
    };

    internal enum ESignerDocumentType
    {
        edtOldEImza = 0,
        edtEImza = 1,
        edtGizli = 2
    }

}
