/*
 * Carries an error as an HTTP status, a status code and a message text.
 */
using OnlineSignerLocal.Common.Enums;

namespace OnlineSignerLocal.Common
{
    public class Error
    {
        public HttpStatusCodes HttpStatusCode { get; set; }

        public StatusCodes StatusCode { get; set; }

        public string Message { get; set; }
    }
}
