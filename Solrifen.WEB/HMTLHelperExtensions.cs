/*
 * Provides Razor view helpers. IsSelected and IsParrentSelected compare the current request's
 * route values with the given names and return the CSS class "active" on a match, or an empty
 * string otherwise. PageClass returns the current action name. The two BeginForm overloads open a
 * form that posts back to the current controller and action, with the given id attribute.
 */
using Solrifen.WEB.Util;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace Solrifen.WEB
{
    public static class HMTLHelperExtensions
    {
        /// <summary>
        /// A null or empty argument falls back to the current route's value. So a call with no
        /// arguments always yields "active", and IsSelected(controller: "Batch") matches any action
        /// of Batch. The == comparison is ordinal and case-sensitive, so "batch" does not match a
        /// route value "Batch".
        /// </summary>
        public static string IsSelected(this HtmlHelper html,
            string controller = null, string action = null)
        {
            string cssClass = string.Empty;
            string cssClassValue = "active";
            string _action = (string)html.ViewContext.RouteData.Values["action"];
            string _controller = (string)html.ViewContext.RouteData.Values["controller"];

            string requestAction = _action;
            string requestController = _controller;

            if (string.IsNullOrEmpty(controller))
            {
                controller = requestController;
            }

            if (string.IsNullOrEmpty(action))
            {
                action = requestAction;
            }

            if (controller == requestController && action == requestAction)
            {
                cssClass = cssClassValue;
            }

            return cssClass;
        }

        /// <summary>
        /// Returns "active" when the current controller name is in children; List.Contains uses
        /// case-sensitive string equality. children must not be null, or the Contains call throws.
        /// </summary>
        public static string IsParrentSelected(this HtmlHelper html, 
            string controller, List<string> children)
        {
            string cssClass = string.Empty;
            string cssClassValue = "active";
            string _action = (string)html.ViewContext.RouteData.Values["action"];
            string _controller = (string)html.ViewContext.RouteData.Values["controller"];

            string requestController = _controller;

            if (children.Contains(requestController))
            {
                cssClass = cssClassValue;
            }

            return cssClass;
        }

        /// <summary>
        /// Returns null when the route has no "action" value.
        /// </summary>
        public static string PageClass(this HtmlHelper html)
        {
            return (string)html.ViewContext.RouteData.Values["action"];
        }

        /// <summary>
        /// With null action and controller, FormExtensions.BeginForm uses the current route, so the
        /// form posts back to the action that rendered it. Dispose the returned MvcForm (a using
        /// block) to write the closing form tag.
        /// </summary>
        public static MvcForm BeginForm(this HtmlHelper htmlHelper, string formId)
        {
            return FormExtensions.BeginForm(htmlHelper, 
                (string)null, (string)null, 
                FormMethod.Post, new { id = formId });
        }

        /// <summary>
        /// Same as the overload above, but with a caller-chosen method, e.g. FormMethod.Get.
        /// </summary>
        public static MvcForm BeginForm(this HtmlHelper htmlHelper, string formId, FormMethod method)
        {
            return FormExtensions.BeginForm(htmlHelper, 
                (string)null, (string)null, 
                method, new { id = formId });
        }
    }
}
