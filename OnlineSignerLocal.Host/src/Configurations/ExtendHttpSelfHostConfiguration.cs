/*
 * Builds the self-host configuration that HostStartup opens. Each constructor passes the base
 * address to the base class and then runs Configure, which sets up CORS, attribute routes,
 * formatters, the global validation filter, FluentValidation and log4net in that order. When the
 * binding is created, an https base address switches it to transport security, so one class serves
 * both plain and TLS addresses.
 */
using System;
using System.Linq;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.ServiceModel.Channels;
using System.Web.Http;
using System.Web.Http.Cors;
using System.Web.Http.SelfHost;
using System.Web.Http.SelfHost.Channels;
using FluentValidation.WebApi;
using log4net.Config;
using Newtonsoft.Json.Serialization;
using OnlineSignerLocal.Host.Filters;

namespace OnlineSignerLocal.Host.Configurations
{
    public class ExtendHttpSelfHostConfiguration : HttpSelfHostConfiguration
    {
        public ExtendHttpSelfHostConfiguration(string baseAddress)
          : base(baseAddress)
        {
            Configure();
        }

        public ExtendHttpSelfHostConfiguration(Uri baseAddress)
          : base(baseAddress)
        {
            Configure();
        }

        protected override BindingParameterCollection OnConfigureBinding(HttpBinding httpBinding)
        {
            if (BaseAddress.ToString().ToLower().StartsWith("https://"))
            {
                httpBinding.Security.Mode = HttpBindingSecurityMode.Transport;
            }

            return base.OnConfigureBinding(httpBinding);
        }

        private void Configure()
        {
            // Runs from both constructors after the base class has stored the address, so every
            // instance gets the same pipeline before HttpSelfHostServer opens it.
            ConfigureCors();
            ConfigureRoutes();
            ConfigureFormatters();
            ConfigureFilters();
            ConfigureProviders();
            ConfigureSwagger();
            ConfigureLogger();
        }

        private void ConfigureSwagger()
        {
        }


        private void ConfigureLogger()
        {
            // With no arguments, log4net reads its settings from the application configuration
            // file.
            XmlConfigurator.Configure();
        }

        private void ConfigureProviders()
        {
            // Registers FluentValidation as the model validator provider. It fills ModelState with
            // the validator messages that ValidationFilter later reports.
            FluentValidationModelValidatorProvider.Configure(this);
        }

        private void ConfigureFilters()
        {
            // Added globally, so the filter runs before every action of every controller.
            Filters.Add(new ValidationFilter());
        }

        private void ConfigureCors()
        {
            // Allows any origin, any header and any method for all controllers.
            this.EnableCors(new EnableCorsAttribute("*", "*", "*"));
        }

        private void ConfigureRoutes()
        {
            this.MapHttpAttributeRoutes();
        }

        private void ConfigureFormatters()
        {
            // Clearing first drops the default text/json and text/xml types, so each formatter
            // answers only to the single media type added below.
            Formatters.JsonFormatter.SupportedMediaTypes.Clear();
            Formatters.XmlFormatter.SupportedMediaTypes.Clear();
            Formatters.JsonFormatter.SupportedMediaTypes.Add(new MediaTypeHeaderValue("application/json"));
            Formatters.XmlFormatter.SupportedMediaTypes.Add(new MediaTypeHeaderValue("application/xml"));
            // Serialized property names become camelCase: a property StatusCode is written as
            // statusCode.
            Formatters.OfType<JsonMediaTypeFormatter>().First().SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
        }
    }
}
