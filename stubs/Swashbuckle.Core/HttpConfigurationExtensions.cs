// Stand-in for Swashbuckle.Core (Swashbuckle.Application), which is not served here: only the members
// SwaggerConfig names. It serves no Swagger document or UI; SwaggerConfig.Register has no caller.
using System;
using System.Web.Http;

namespace Swashbuckle.Application
{
    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, Action<SwaggerDocsConfig> configure)
        {
            configure?.Invoke(new SwaggerDocsConfig());
            return new SwaggerEnabledConfiguration();
        }
    }

    public class SwaggerDocsConfig
    {
        public void SingleApiVersion(string version, string title)
        {
        }
    }

    public class SwaggerEnabledConfiguration
    {
        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure)
        {
            configure?.Invoke(new SwaggerUiConfig());
        }
    }

    public class SwaggerUiConfig
    {
    }
}
