/*
 * Before each filtered action runs, stores two route paths in ViewBag for views to read:
 * controller Production with action Index gives ControllerPath "/Production" and ActionPath
 * "/Production/Index".
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Solrifen.WEB.Demo
{
    public class PathFilterAttribute : ActionFilterAttribute
    {

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var actionName = filterContext.ActionDescriptor.ActionName;
            var controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;

            filterContext.Controller.ViewBag.ControllerPath = $"/{controllerName}";
            filterContext.Controller.ViewBag.ActionPath = $"/{controllerName}/{actionName}";
        }

    }
}
