/*
 * Plain data holder for a right, its description, group id and id.
 */
namespace Solrifen.BLL.Logic
{
    public class FnsRight
    {
        public  string right { get; set; }
        public  string description { get; set; }
        public  int    group_id { get; set; }
        public  int    id { get; set; }
    }
}
