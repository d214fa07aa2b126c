/*
 * Starts and stops the one self-hosted Web API server. Its state lives in static fields shared by
 * StartHosting, called from Program, and StopHosting, called by VersionManager before an update.
 */
using System;
using System.Threading.Tasks;
using System.Web.Http.SelfHost;
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Common.Helpers;
using OnlineSignerLocal.Host.Configurations;

namespace OnlineSignerLocal.Host
{
    public static class HostStartup
    {
        private static Task _hostingTask = null;
        private static ExtendHttpSelfHostConfiguration _hostConfiguration;
        private static HttpSelfHostServer _server;

        private static HostingTaskState _state = HostingTaskState.Stopped;

        public static void StartHosting(string url, string port)
        {
            $"Host Service Sstarting on Port :{port}".AsConsoleMessage(LogLevel.System);

            // The configuration sets up CORS, routes, formatters and validation in its
            // constructor. The initializer then raises the size limits to Int32.MaxValue so large
            // request bodies are accepted.
            _hostConfiguration = new ExtendHttpSelfHostConfiguration(url + ":" + port)
            {
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                // Mono's self-host holds a pool thread for each pending receive (default 100 per CPU).
                MaxConcurrentRequests = 4
            };

            _server = new HttpSelfHostServer(_hostConfiguration);

            _hostingTask = _server.OpenAsync();

            // Blocks until the listener is open. A failure such as a port already in use surfaces
            // here as an AggregateException and reaches Program's catch.
            _hostingTask.Wait();

            // Running is set only after a successful open, and StopHosting checks for it.
            _state = HostingTaskState.Running;

            $"Host Service is running :  Host: {url}:{port}".AsConsoleMessage(LogLevel.System);
        }

        public static void StopHosting()
        {
            // When not running, StopHosting only prints the message, so repeated calls dispose
            // nothing twice.
            if (_state == HostingTaskState.Running)
            {
                // The server is disposed before the configuration it was built from.
                _server?.Dispose();

                _hostConfiguration?.Dispose();

                _state = HostingTaskState.Stopped;
            }

            $"Host Service stopped! ".AsConsoleMessage(LogLevel.Message);
        }
    }
}
