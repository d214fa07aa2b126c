// Stand-in for Microsoft.AspNet.WebApi.Cors (System.Web.Http.CorsHttpConfigurationExtensions), which is not
// served here: EnableCors installs a message handler that adds the policy's headers.
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Cors;

namespace System.Web.Http
{
    public static class CorsHttpConfigurationExtensions
    {
        public static void EnableCors(this HttpConfiguration httpConfiguration, EnableCorsAttribute defaultPolicyProvider)
        {
            httpConfiguration.MessageHandlers.Add(new CorsMessageHandler(defaultPolicyProvider));
        }

        private class CorsMessageHandler : DelegatingHandler
        {
            private readonly EnableCorsAttribute _policy;

            public CorsMessageHandler(EnableCorsAttribute policy)
            {
                _policy = policy;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The package's handler acts only on requests with an Origin header and checks
                // that origin against the policy. This one adds the policy's strings, as given, to
                // every response.
                var preflight = request.Method == HttpMethod.Options && request.Headers.Contains("Access-Control-Request-Method");
                var response = preflight ? request.CreateResponse(HttpStatusCode.OK) : await base.SendAsync(request, cancellationToken);

                response.Headers.TryAddWithoutValidation("Access-Control-Allow-Origin", _policy.Origins);
                if (preflight)
                {
                    response.Headers.TryAddWithoutValidation("Access-Control-Allow-Headers", _policy.Headers);
                    response.Headers.TryAddWithoutValidation("Access-Control-Allow-Methods", _policy.Methods);
                }

                return response;
            }
        }
    }
}
