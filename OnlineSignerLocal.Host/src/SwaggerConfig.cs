/*
 * Enables Swagger documentation and its UI on GlobalConfiguration.Configuration. It describes a
 * single API version "v1" titled OnlineSignerLocal.Host and leaves the UI at default settings.
 */
using System.Web.Http;
using Swashbuckle.Application;

namespace OnlineSignerLocal.Host
{
    public class SwaggerConfig
    {
        public static void Register()
        {
            var thisAssembly = typeof(SwaggerConfig).Assembly;

            GlobalConfiguration.Configuration
                .EnableSwagger(c =>
                {
                    c.SingleApiVersion("v1", "OnlineSignerLocal.Host");
                })
                .EnableSwaggerUi(c =>
                {
                });
        }
    }
}
