/*
 * Registers the script bundles for the packet list and packet detail pages; views load them by
 * these exact virtual paths after AddScripts has run at startup.
 */
using System.Web.Optimization;

namespace Solrifen.WEB.Util
{
    /// <summary>
    /// Both bundles include solrifen-common-signal.js, and files load in the listed order, so it
    /// precedes the packet page scripts in each.
    /// </summary>
    public static class PacketHelper
    {
        /// <summary>
        /// Добавить необходимые ссылки на скрипты
        /// </summary>
        /// <param name="bundles"></param>
        public static void AddScripts(BundleCollection bundles)
        {
            // Список укладок
            bundles.Add(new ScriptBundle("~/bundles/solrifen-packet-list/js")
                .Include("~/Scripts/solrifen-common.js",
                "~/Scripts/Common/solrifen-common-signal.js",
                "~/Scripts/Operator/Packet/solrifen-packet-list.js"));

            // Детали укладки
            bundles.Add(new ScriptBundle("~/bundles/solrifen-packet-details/js")
                .Include("~/Scripts/Operator/Packet/solrifen-packet-details.js",
                "~/Scripts/Common/solrifen-common-signal.js",
                "~/Scripts/Common/solrifen-linked-tables.js",
                "~/Scripts/solrifen-delete-common.js"));
        }
    }
}
