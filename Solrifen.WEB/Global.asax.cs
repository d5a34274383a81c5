using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using Ninject;
using RazorGenerator.Mvc;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Logic;
using Solrifen.BLL.Services;
using Solrifen.DAL.Entities;
using Solrifen.WEB.Util;

namespace Solrifen.WEB.Demo
{
    /// <summary>
    /// The site's application class. Global.asax inherits it, and the precompiled header casts
    /// the application instance to it by this name.
    /// </summary>
    public class global_asax : HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            // The root serves only Login (the header's links name it with area ""); its view lives in the Operator area.
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Login", action = "Index", id = UrlParameter.Optional }, new { controller = "Login" },
                new[] { "Solrifen.WEB.Demo.Areas.Operator.Controllers" });

            var bundles = BundleTable.Bundles;
            BatchHelper.AddScripts(bundles);
            CaseHelper.AddScripts(bundles);
            CommonHelper.AddScripts(bundles);
            NotifierHelper.AddScripts(bundles);
            PacketHelper.AddScripts(bundles);
            PalletHelper.AddScripts(bundles);
            ProductionHelper.AddScripts(bundles);
            ScannerHelper.AddScripts(bundles);
            WrapperHelper.AddScripts(bundles);

            ViewEngines.Engines.Insert(0, new PrecompiledMvcEngine(typeof(global_asax).Assembly));

            var kernel = new StandardKernel(new ServiceModule("name=SolrifenContext"));
            kernel.Bind<IUserService>().To<UserService>();
            DependencyResolver.SetResolver(new NinjectResolver(kernel));

            Database.SetInitializer(new DbInitializer());
        }

        /// <summary>
        /// The forms ticket's UserData holds the role given at login (LoginController).
        /// </summary>
        protected void Application_PostAuthenticateRequest(object sender, EventArgs e)
        {
            var identity = Context.User?.Identity as FormsIdentity;
            if (identity != null)
                Context.User = new GenericPrincipal(identity, new[] { identity.Ticket.UserData });
        }

        private class NinjectResolver : IDependencyResolver
        {
            private readonly IKernel kernel;

            public NinjectResolver(IKernel kernel) { this.kernel = kernel; }

            public object GetService(Type serviceType) { return kernel.TryGet(serviceType); }

            public IEnumerable<object> GetServices(Type serviceType) { return kernel.GetAll(serviceType); }
        }
    }
}
