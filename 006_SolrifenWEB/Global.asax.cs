using System.Web;

namespace Solrifen.WEB.Demo
{
    /// <summary>
    /// The site's application class. Global.asax inherits it, and the precompiled header (009) casts
    /// the application instance to it by this name.
    /// </summary>
    public class global_asax : HttpApplication
    {
    }
}
