namespace OnlineSignerLocal.Common.Enums
{
    /// <summary>
    /// Values are the HTTP status codes; responses cast them to System.Net.HttpStatusCode.
    /// </summary>
    public enum HttpStatusCodes
    {
        BadRequest = 400,
        Status400 = 400,
        Status500 = 500
    }
}
