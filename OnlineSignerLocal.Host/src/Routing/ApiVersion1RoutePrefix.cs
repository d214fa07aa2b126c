/*
 * Route prefix attribute that puts controllers under api/v1: a prefix "users" becomes
 * "api/v1/users", and a null or blank prefix gives just "api/v1".
 */
using System.Web.Http;

namespace OnlineSignerLocal.Host.Routing
{
    public class ApiVersion1RoutePrefix : RoutePrefixAttribute
    {
        private const string RouteBase = "api/v1";

        private const string PrefixRouteBase = "api/v1/";

        public ApiVersion1RoutePrefix(string routePrefix)
            : base((!string.IsNullOrWhiteSpace(routePrefix)) ? (PrefixRouteBase + routePrefix) : RouteBase)
        {
        }
    }
}
