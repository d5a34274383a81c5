namespace ASP {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Solrifen.WEB.Demo;
    
    
    #line 1 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
    using Solrifen.WEB.Demo.Util;
    
    #line default
    #line hidden
    
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Operator/Views/Shared/_Header.cshtml")]
    public class _Page_Areas_Operator_Views_Shared__Header_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        #line hidden
        
        public _Page_Areas_Operator_Views_Shared__Header_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
        WriteLiteral("\r\n<div class=\"color-line\">\r\n</div>\r\n<div id=\"logo\" class=\"light-version text-cent" +
"er\">\r\n");
        
        
        #line 53 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
        
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
         if (ConditionalCompilation.IsSpecial)
        {
            
        
        #line default
        #line hidden
        WriteLiteral("        <img src=\"");
        
        
        #line 55 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
             Write(Href("~/Content/img/logospecial.png"));

        
        #line default
        #line hidden
        WriteLiteral("\" class=\"logo-small\" alt=\"logo\">\r\n");
        
        
        #line 56 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
        }
        else
        {
            
        
        #line default
        #line hidden
        WriteLiteral("        <img src=\"");
        
        
        #line 59 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
             Write(Href("~/Content/img/logo.png"));

        
        #line default
        #line hidden
        WriteLiteral("\" class=\"logo-small\" alt=\"logo\">\r\n");
        
        
        #line 60 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
        }
        
        
        #line default
        #line hidden
        WriteLiteral("</div>\r\n\r\n");
        
        
        #line 63 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
Write(Html.Hidden("lang", Url.Content("~/Content/Russian.json")));

        
        #line default
        #line hidden
        WriteLiteral("\r\n\r\n<nav role=\"navigation\">\r\n    <div class=\"header-link hide-menu\"><i class=\"fa" +
" fa-bars\"></i></div>\r\n    <div class=\"small-logo\">\r\n        <span class=\"text-prim" +
"ary\">ПроСалекс</span>\r\n    </div>\r\n    <div class=\"navbar-form-custom\">\r\n");
        
        
        #line 70 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
        
        
        #line default
        #line hidden
        
        
        #line 70 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
         if (ViewBag.LicenseIssue != null)
        {
            
        
        #line default
        #line hidden
        WriteLiteral("            <h3><span class=\"license-issue\">");
        
        
        #line 72 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
                                       Write(ViewBag.LicenseIssue);

        
        #line default
        #line hidden
        WriteLiteral("</span> </h3>\r\n");
        
        
        #line 73 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
        }
        
        
        #line default
        #line hidden
        WriteLiteral("    </div>\r\n    <div class=\"mobile-menu\">\r\n        <button type=\"button\" class=" +
"\"navbar-toggle mobile-menu-toggle\" data-toggle=\"collapse\" data-target=\"#mobile-" +
"collapse\">\r\n            <i class=\"fa fa-chevron-down\"></i>\r\n        </butto" +
"n>\r\n        <div class=\"collapse mobile-navbar\" id=\"mobile-collapse\">\r\n      " +
"      <ul class=\"nav navbar-nav\">\r\n                <li>\r\n                    <a" +
" class=\"\"");
        
        WriteLiteral(" href=\"");
        
        
        #line 84 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
                                         Write(Url.Action("Index", new { area = "", controller = "Login" }));

        
        #line default
        #line hidden
        WriteLiteral("\">Вход</a>\r\n                </li>\r\n                <li>\r\n                  " +
"  <a");
        
        WriteLiteral(" href=\"");
        
        
        #line 87 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
                                           Write(Url.Action("Logout", new { area = "", controller = "Login" }));

        
        #line default
        #line hidden
        WriteLiteral("\">Выход</a>\r\n                </li>\r\n                <li>\r\n               " +
"     <a class=\"\"");
        
        WriteLiteral(" href=\"");
        
        
        #line 90 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
                                         Write(Url.Action("UserProfile", "Users"));

        
        #line default
        #line hidden
        WriteLiteral("\">Профиль</a>\r\n                </li>\r\n            </ul>\r\n        </div" +
">\r\n    </div>\r\n    <div class=\"navbar-right\">\r\n        <ul class=\"nav navbar-" +
"nav no-borders\">\r\n            <li class=\"dropdown\">\r\n                <a");
        
        WriteLiteral(" href=\"");
        
        
        #line 97 "..\..\..\Areas\Operator\Views\Shared\_Header.cshtml"
                                         Write(Url.Action("Logout", new { area = "", controller = "Login" }));

        
        #line default
        #line hidden
        WriteLiteral("\"");
        
        WriteLiteral(" data-toggle=\"tooltip\"");
        
        WriteLiteral(" data-placement=\"bottom\"");
        
        WriteLiteral(" title=\"Выход\">\r\n                    <i class=\"pe-7s-upload pe-rotate-90\"></i>" +
"\r\n                </a>\r\n            </li>\r\n        </ul>\r\n    </div>\r\n</nav" +
">\r\n<script>\r\n    const StorekeeperArea = false;\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
