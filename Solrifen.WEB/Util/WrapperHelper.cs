/*
 * Registers the script bundles for the wrapper list and wrapper detail pages. Views reference them
 * by these exact virtual paths once AddScripts has run at startup.
 */
using System.Web.Optimization;

namespace Solrifen.WEB.Util
{
    /// <summary>
    /// Files load in the listed order: the signal script comes first in both bundles, the batch and
    /// selection scripts precede the list script, and solrifen-delete-common.js is last in the
    /// detail bundle.
    /// </summary>
    public static class WrapperHelper
    {
        /// <summary>
        /// Добавить необходимые ссылки на скрипты
        /// </summary>
        /// <param name="bundles"></param>
        public static void AddScripts(BundleCollection bundles)
        {
            // Список пачек
            bundles.Add(new ScriptBundle("~/bundles/solrifen-wrapper-list/js")
                .Include("~/Scripts/Common/solrifen-common-signal.js",
                "~/Scripts/solrifen-common.js",
                "~/Scripts/Operator/Wrapper/solrifen-wrapper-batch.js",
                "~/Scripts/Operator/Wrapper/solrifen-wrapper-select-batch.js",
                "~/Scripts/Operator/Wrapper/solrifen-wrapper-list.js"));

            // Детали пачки
            bundles.Add(new ScriptBundle("~/bundles/solrifen-wrapper-details/js")
                .Include("~/Scripts/Common/solrifen-common-signal.js",
                "~/Scripts/Operator/Wrapper/solrifen-wrapper-details.js",
                "~/Scripts/Common/solrifen-linked-tables.js",
                "~/Scripts/Common/solrifen-common-signal.js",
                "~/Scripts/Operator/Wrapper/solrifen-wrapper-sns.js",
                "~/Scripts/Operator/Wrapper/solrifen-wrapper-confirm.js",
                "~/Scripts/Operator/Wrapper/solrifen-wrapper-add-child.js",
                "~/Scripts/solrifen-delete-common.js"));

        }
    }
}
