// Stands in for RazorGenerator.Mvc's precompiled view engine: serves the Razor views compiled into an
// assembly (classes carrying [PageVirtualPath]) without their .cshtml files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;

namespace RazorGenerator.Mvc
{
    /// <summary>
    /// masterPath is ignored here; RazorGenerator passes it to the view, which sets it as the
    /// page's layout.
    /// </summary>
    public class PrecompiledMvcEngine : VirtualPathProviderViewEngine
    {
        readonly Dictionary<string, Type> views;

        public PrecompiledMvcEngine(Assembly assembly)
        {
            views = assembly.GetTypes()
                .Where(t => typeof(WebViewPage).IsAssignableFrom(t) && t.GetCustomAttribute<PageVirtualPathAttribute>() != null)
                .ToDictionary(t => t.GetCustomAttribute<PageVirtualPathAttribute>().VirtualPath, t => t, StringComparer.OrdinalIgnoreCase);
            AreaViewLocationFormats = AreaMasterLocationFormats = AreaPartialViewLocationFormats =
                new[] { "~/Areas/{2}/Views/{1}/{0}.cshtml", "~/Areas/{2}/Views/Shared/{0}.cshtml" };
            ViewLocationFormats = MasterLocationFormats = PartialViewLocationFormats =
                new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
            FileExtensions = new[] { "cshtml" };
        }

        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            return views.ContainsKey(virtualPath);
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            return new PrecompiledMvcView(views[partialPath], partialPath, false);
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            return new PrecompiledMvcView(views[viewPath], viewPath, true);
        }
    }

    public class PrecompiledMvcView : IView
    {
        readonly Type type;
        readonly string virtualPath;
        readonly bool runViewStartPages;

        public PrecompiledMvcView(Type type, string virtualPath, bool runViewStartPages)
        {
            this.type = type;
            this.virtualPath = virtualPath;
            this.runViewStartPages = runViewStartPages;
        }

        public void Render(ViewContext viewContext, TextWriter writer)
        {
            // Built with Activator, not through MVC's view page activator as in RazorGenerator, so
            // no dependency resolver takes part.
            var page = (WebViewPage)Activator.CreateInstance(type);
            page.VirtualPath = virtualPath;
            page.ViewContext = viewContext;
            page.ViewData = viewContext.ViewData;
            page.InitHelpers();
            var startPage = runViewStartPages ? StartPage.GetStartPage(page, "_ViewStart", new[] { "cshtml" }) : null;
            page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, startPage);
        }
    }
}
