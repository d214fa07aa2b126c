/*
 * Status codes; Failure aliases Fail as 1, plus codes 2, 105 and 401.
 */
namespace OnlineSignerLocal.Common.Enums
{
    public enum StatusCodes
    {
        Fail = 1,
        Failure = Fail,
        CertNotFound = 2,
        Status0105 = 105,
        Status0401 = 401
    }
}
