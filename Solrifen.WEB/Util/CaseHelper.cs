/*
 * Registers two script bundles: one for the case list page and one for the case detail page. Views
 * reference them by these exact virtual paths, so AddScripts must run at startup before any page
 * renders them.
 */
using System.Web.Optimization;

namespace Solrifen.WEB.Util
{
    /// <summary>
    /// Files load in the order listed, so solrifen-common.js comes before the list scripts and
    /// solrifen-linked-tables.js comes before the detail scripts.
    /// </summary>
    public static class CaseHelper
    {
        /// <summary>
        /// Добавить необходимые ссылки на скрипты
        /// </summary>
        /// <param name="bundles"></param>
        public static void AddScripts(BundleCollection bundles)
        {
            // Список пачек
            bundles.Add(new ScriptBundle("~/bundles/solrifen-case-list/js")
                .Include("~/Scripts/solrifen-common.js",
                "~/Scripts/Operator/Case/solrifen-case-batch.js",
                "~/Scripts/Operator/Case/solrifen-case-select-batch.js",
                "~/Scripts/Operator/Case/solrifen-case-list.js"));

            // Детали пачки
            bundles.Add(new ScriptBundle("~/bundles/solrifen-case-details/js")
                .Include("~/Scripts/Common/solrifen-linked-tables.js",
                "~/Scripts/Operator/Case/solrifen-case-details.js",
                "~/Scripts/Operator/Case/solrifen-case-wrappers.js",
                "~/Scripts/Operator/Case/solrifen-case-sns.js",
                "~/Scripts/Operator/Case/solrifen-case-add-child.js",
                "~/Scripts/solrifen-delete-common.js"));
        }
    }
}
