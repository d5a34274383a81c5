/*
 * Registers three script bundles for production pages: the list, the editable details and a
 * read-only view. Each bundle includes solrifen-production-common.js ahead of its page scripts.
 * AddScripts must run during startup before any view renders these virtual paths.
 */
using System.Web.Optimization;

namespace Solrifen.WEB.Util
{
    /// <summary>
    /// Bundle files load in the listed order, so solrifen-production-common.js is always placed
    /// before the page-specific production scripts that follow it.
    /// </summary>
    public static class ProductionHelper
    {
        /// <summary>
        /// Добавить необходимые ссылки на скрипты
        /// </summary>
        /// <param name="bundles"></param>
        public static void AddScripts(BundleCollection bundles)
        {
            // The list bundle starts with solrifen-delete-common.js and does not include
            // solrifen-common.js.
            bundles.Add(new ScriptBundle("~/bundles/production-list/js")
                .Include("~/Scripts/solrifen-delete-common.js",
                "~/Scripts/Operator/Production/solrifen-production-common.js",
                "~/Scripts/Operator/Production/solrifen-production-list.js"));

            // The details bundle loads solrifen-common.js first, then the common production
            // script, then one script per section of the details page.
            bundles.Add(new ScriptBundle("~/bundles/production-details/js")
                .Include("~/Scripts/solrifen-common.js",
                "~/Scripts/Operator/Production/solrifen-production-common.js",
                "~/Scripts/Operator/Production/solrifen-production-details.js",
                "~/Scripts/Operator/Production/solrifen-production-batches.js",
                "~/Scripts/Operator/Production/solrifen-production-counterparty.js",
                "~/Scripts/Operator/Production/solrifen-production-orders.js",
                "~/Scripts/Operator/Production/solrifen-production-medicine-list.js",
                "~/Scripts/Operator/Production/solrifen-production-equipment.js"));

            // This bundle path starts with "solrifen-" but the other two in this helper do not; views
            // must use the exact path.
            bundles.Add(new ScriptBundle("~/bundles/solrifen-production-view/js")
                .Include("~/Scripts/solrifen-common.js",
                "~/Scripts/Operator/Production/solrifen-production-common.js",
                "~/Scripts/Operator/Production/solrifen-production-view.js"));

        }
    }
}
