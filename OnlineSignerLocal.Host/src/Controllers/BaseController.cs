/*
 * Base class for API controllers. Result turns a LogicResult into an action result whose status
 * comes from its error, and two GET routes report the host assembly version and the full version
 * text.
 */
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Outputs;
using System.Web.Http;
using OnlineSignerLocal.Host.Helpers;

namespace OnlineSignerLocal.Host.Controllers
{
    public class BaseController : ApiController
    {
        public CreateActionResult<TResult> Result<TResult>(LogicResult<TResult> result)
            where TResult : Output
        {
            return new CreateActionResult<TResult>(result, Request);
        }

        ///<summary>
        /// Gets Host Application Version
        ///</summary>
        [HttpGet]
        [Route("hostversion")]
        public string HostVersion()
        {
            // AssemblyManager.Version is set by VersionManager.SetVersion, which Program calls
            // before hosting starts.
            return AssemblyManager.Version.ToString();
        }

        ///<summary>
        /// Gets full Application Version
        ///</summary>
        [Route("version")]
        [HttpGet]
        public string Version()
        {
            // Reads version.v next to the executable, or returns the configured default version
            // when that file is absent.
            return VersionManager.GetFullVersion();
        }
    }
}
