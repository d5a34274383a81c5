// Stands in for Microsoft.AspNet.Web.Optimization (System.Web.Optimization): script/style bundles
// without minification; Scripts.Render/Styles.Render write one tag per file a bundle includes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; }

        public List<string> Files { get; } = new List<string>();

        /// <summary>
        /// Paths are kept as given; the library expands * and {version} wildcards and rejects paths
        /// lacking ~/.
        /// </summary>
        public Bundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : IEnumerable<Bundle>
    {
        readonly List<Bundle> bundles = new List<Bundle>();

        public void Add(Bundle bundle)
        {
            bundles.RemoveAll(b => b.Path == bundle.Path);
            bundles.Add(bundle);
        }

        public Bundle GetBundleFor(string virtualPath)
        {
            return bundles.FirstOrDefault(b => string.Equals(b.Path, virtualPath, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<Bundle> GetEnumerator() => bundles.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();

        // A bundle path gives the files it includes (each once), any other path gives itself.
        internal static IHtmlString Render(string format, string[] paths)
        {
            // Bundles are always expanded here; the library does that only with optimizations off
            // and otherwise writes one tag for the bundle URL.
            var files = paths.SelectMany(p => Bundles.GetBundleFor(p)?.Files ?? new List<string> { p }).Distinct();
            var html = new StringBuilder();
            foreach (var file in files)
            {
                var url = file.StartsWith("~/") ? VirtualPathUtility.ToAbsolute(file) : file;
                html.AppendFormat(format, HttpUtility.HtmlAttributeEncode(url)).AppendLine();
            }
            return new HtmlString(html.ToString());
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleTable.Render("<script src=\"{0}\"></script>", paths);
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleTable.Render("<link href=\"{0}\" rel=\"stylesheet\"/>", paths);
        }
    }
}
