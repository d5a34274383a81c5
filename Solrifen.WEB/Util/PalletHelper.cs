/*
 * Registers the script bundles for the pallet list and pallet detail pages. AddScripts must run at
 * startup before views reference these exact virtual paths.
 */
using System.Web.Optimization;

namespace Solrifen.WEB.Util
{
    /// <summary>
    /// Files load in the listed order: the shared signal and common scripts first, then the pallet
    /// batch and selection scripts before the list script, and solrifen-delete-common.js last in
    /// the detail bundle.
    /// </summary>
    public static class PalletHelper
    {
        /// <summary>
        /// Добавить необходимые ссылки на скрипты
        /// </summary>
        /// <param name="bundles"></param>
        public static void AddScripts(BundleCollection bundles)
        {
            // Список коробок
            bundles.Add(new ScriptBundle("~/bundles/solrifen-pallet-list/js")
                .Include("~/Scripts/solrifen-common.js",
                "~/Scripts/Common/solrifen-common-signal.js",
                "~/Scripts/Operator/Pallet/solrifen-pallet-batch.js",
                "~/Scripts/Operator/Pallet/solrifen-pallet-select-batch.js",
                "~/Scripts/Operator/Pallet/solrifen-pallet-list.js"));

            // Детали коробки
            bundles.Add(new ScriptBundle("~/bundles/solrifen-pallet-details/js")
                .Include("~/Scripts/Common/solrifen-common-signal.js",
                "~/Scripts/Common/solrifen-linked-tables.js",
                "~/Scripts/Operator/Pallet/solrifen-pallet-details.js",
                "~/Scripts/Operator/Pallet/solrifen-pallet-cases.js",
                "~/Scripts/Operator/Pallet/solrifen-pallet-add-child.js",
                "~/Scripts/solrifen-delete-common.js"));
        }
    }
}
