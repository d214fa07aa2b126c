/*
 * Global action filter that answers 400 before the action runs, wrapping the reason in a
 * LogicResult error of the same shape the controllers return. Setting actionContext.Response is
 * what stops the action from executing.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using OnlineSignerLocal.Common;
using OnlineSignerLocal.Common.Enums;
using OnlineSignerLocal.Common.Resources;
using OnlineSignerLocal.Model;
using OnlineSignerLocal.Model.Outputs;

namespace OnlineSignerLocal.Host.Filters
{
    public class ValidationFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // A null argument, such as a missing request body, is checked first. It gets the
            // generic invalid-arguments message whatever ModelState holds.
            if (actionContext.ActionArguments.Any(x => x.Value == null))
            {
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.BadRequest, new LogicResult<Output>
                {
                    Error = new Error
                    {
                        HttpStatusCode = HttpStatusCodes.BadRequest,
                        StatusCode = StatusCodes.Fail,
                        Message = Resource.INVALIDARGUMENTS
                    }
                });
            }
            else if (!actionContext.ModelState.IsValid)
            {
                // Each ModelState key adds one part: its first non-empty error message, or the
                // generic resource text when it has none. For example, keys with errors "Name is
                // required" and "" give "Name is required, " followed by the resource text.
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.BadRequest, new LogicResult<Output>
                {
                    Error = new Error
                    {
                        HttpStatusCode = HttpStatusCodes.BadRequest,
                        StatusCode = StatusCodes.Fail,
                        Message = string.Join(", ", actionContext.ModelState.Select(keyValuePair =>
                            keyValuePair.Value?.Errors?.FirstOrDefault(x => x.ErrorMessage != string.Empty)?.ErrorMessage ?? Resource.INVALIDARGUMENTS))
                    }
                });
            }
        }
    }
}
