/*
 * Describes one child item of a package, with its type, status and their ready-made texts and
 * color, all set by the caller.
 */
namespace Solrifen.WEB.Demo.Models
{
    public class ChildViewModel
    {
        public int id { get; set; }
        public int type { get; set; }
        public int status { get; set; }
        public int child_amount { get; set; }
        public string serial { get; set; }
        public string type_text { get; set; }
        public string status_text { get; set; }
        public string status_color { get; set; }
    }
}
