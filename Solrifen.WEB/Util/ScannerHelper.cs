using System.Web.Optimization;

namespace Solrifen.WEB.Util
{
    /// <summary>
    /// Registers the scanner input script bundle.
    /// </summary>
    public static class ScannerHelper
    {
        /// <summary>
        /// Добавить необходимые ссылки на скрипты
        /// </summary>
        /// <param name="bundles"></param>
        public static void AddScripts(BundleCollection bundles)
        {
            // Views refer to this script by the bundle path, so renaming the path also means
            // changing every view that uses it.
            bundles.Add(new ScriptBundle("~/bundles/solrifen-scanner/js")
                .Include("~/Scripts/Common/solrifen-scanner.js"));
        }
    }
}
