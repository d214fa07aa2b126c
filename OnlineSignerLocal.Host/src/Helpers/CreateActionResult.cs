/*
 * IHttpActionResult that sends the whole LogicResult as the response body, with a status code
 * fixed in the constructor.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Outputs;

namespace OnlineSignerLocal.Host.Helpers
{
    public class CreateActionResult<TOutput> : IHttpActionResult
        where TOutput : Output
    {
        private readonly HttpStatusCode _statusCode;
        private readonly LogicResult<TOutput> _result;
        private readonly HttpRequestMessage _request;

        public CreateActionResult(LogicResult<TOutput> result, HttpRequestMessage request)
        {
            _result = result;
            _request = request;
            // The error's HttpStatusCode value is cast straight to HttpStatusCode, so a value such
            // as 400 becomes BadRequest. With no error the status is 200.
            _statusCode = result.Error != null ? (HttpStatusCode)result.Error.HttpStatusCode : HttpStatusCode.OK;
        }

        public HttpResponseMessage CreateResponse(HttpStatusCode statusCode, LogicResult<TOutput> result)
        {
            // Content negotiation on the request picks the formatter, JSON or XML, as configured
            // by the host.
            return _request.CreateResponse(statusCode, result);
        }


        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            // Builds the response synchronously; the cancellation token is not consulted.
            return Task.FromResult(CreateResponse(_statusCode, _result));
        }
    }
}
