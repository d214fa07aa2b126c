/*
 * Login states whose implicit values start at 0, so reordering members changes their numbers.
 */
namespace OnlineImza.Core
{
    public enum LoginStatus
    {
        None,
        SmartcardNotFound,
        CertificatesNotFound,
        NotAuthorized,
        CertificatesFound,
        CertificateIsNotValid,
        SendAuthorizationRequest,
        Authorized,
        PrivateKeyNotFound,
        InvalidPinCode,
        UnnownError
    }
}
