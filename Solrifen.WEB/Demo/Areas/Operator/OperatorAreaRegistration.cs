/*
 * Maps the Operator area's URLs to its controllers, with two fixed aliases tried before the
 * general pattern.
 */
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Areas.Operator
{
    public class OperatorAreaRegistration : AreaRegistration
    {
        public override string AreaName { get { return "Operator"; } }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The header's "Users/UserProfile" and GetUrlForPackage's "Packet" name controllers that are here as Profile and Sn.
            context.MapRoute("Operator_profile", "Operator/Users/UserProfile", new { controller = "Profile", action = "Index" });
            context.MapRoute("Operator_packet", "Operator/Packet/{action}/{id}", new { controller = "Sn", action = "Index", id = UrlParameter.Optional });
            // This route is kept last because routes are tried in order, so this pattern would
            // otherwise take Operator/Packet/... as a controller named Packet; a bare Operator
            // path gives Dashboard/Index.
            context.MapRoute("Operator_default", "Operator/{controller}/{action}/{id}", new { controller = "Dashboard", action = "Index", id = UrlParameter.Optional });
        }
    }
}
