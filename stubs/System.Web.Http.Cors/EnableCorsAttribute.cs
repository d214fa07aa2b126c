// Stand-in for Microsoft.AspNet.WebApi.Cors (System.Web.Http.Cors), which is not served here: the policy
// attribute and the HttpConfiguration.EnableCors extension, which adds the Access-Control-Allow-* headers
// to every response and answers preflight requests.
using System;

namespace System.Web.Http.Cors
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class EnableCorsAttribute : Attribute
    {
        public EnableCorsAttribute(string origins, string headers, string methods)
        {
            Origins = origins;
            Headers = headers;
            Methods = methods;
        }

        public string Origins { get; }

        public string Headers { get; }

        public string Methods { get; }
    }
}
