/*
 * Registers two small shared bundles, a confirmation script and a signal script, for pages that
 * need only one of them.
 */
using System.Web.Optimization;

namespace Solrifen.WEB.Util
{
    public class CommonHelper
    {
        /// <summary>
        /// Call once during bundle setup; each bundle holds a single file.
        /// </summary>
        public static void AddScripts(BundleCollection bundles)
        {
            bundles.Add(new ScriptBundle("~/bundles/solrifen-common-confirm/js")
                .Include("~/Scripts/Operator/Common/solrifen-common-confirm.js"));

            bundles.Add(new ScriptBundle("~/bundles/solrifen-common-signal/js")
                .Include("~/Scripts/Common/solrifen-common-signal.js"));
        }
    }
}
