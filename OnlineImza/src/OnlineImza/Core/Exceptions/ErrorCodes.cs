/*
 * Error codes set explicitly and grouped: general 0–9, smartcard 100–110, web service 120 and
 * above. Because the values are explicit, reordering members keeps each code the same. 401 and 403
 * match the HTTP Unauthorized and Forbidden status codes.
 */
namespace OnlineImza.Core.Exceptions
{
    public enum ErrorCodes
    {
        Success = 0,
        UnknownError = 1,
        InvalidInputArguments = 2,
        CertificatesNotLoaded = 3,
        SignProcessFailed = 4,
        NoFilesToSign = 5,
        DigitalSignatureIsInProcess = 6,
        FilePathIncorrect = 7,
        InvalidEdocStructure = 8,
        InvalidSignature = 9,
        //Smartcard Error Codes
        SmartcardNotFound = 100,
        CertificatesNotFound = 102,
        NotAuthorized = 103,
        CertificateIsNotValid = 105,
        SendAuthorizationRequest = 106,
        Authorized = 107,
        PrivateKeyNotFound = 108,
        InvalidPinCode = 109,
        CardNumberNotFound = 110,
        //Webservice error codes
        None = 120,
        Unauthorized = 401,
        Forbidden = 403,
    }
}
