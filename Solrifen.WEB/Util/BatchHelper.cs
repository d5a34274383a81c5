/*
 * Registers the script bundles for the batch list and batch detail pages. AddScripts must run
 * while the bundle table is built, before views render these virtual paths.
 */
using System.Web.Optimization;

namespace Solrifen.WEB.Util
{
    /// <summary>
    /// Each ScriptBundle emits its files in the order listed, so shared scripts such as
    /// solrifen-common.js load before the page script that follows them.
    /// </summary>
    public static class BatchHelper
    {
        /// <summary>
        /// Добавить необходимые ссылки на скрипты
        /// </summary>
        /// <param name="bundles"></param>
        public static void AddScripts(BundleCollection bundles)
        {
            // Список серий
            bundles.Add(new ScriptBundle("~/bundles/solrifen-batch-list/js")
                .Include("~/Scripts/solrifen-common.js",
                "~/Scripts/Operator/Batch/solrifen-batch-list.js"));

            // Детали серии
            bundles.Add(new ScriptBundle("~/bundles/solrifen-batch-details/js")
                .Include("~/Scripts/Operator/Batch/solrifen-batch-details.js",
                "~/Scripts/Common/solrifen-linked-tables.js",
                "~/Scripts/solrifen-delete-common.js"));
        }
    }
}
