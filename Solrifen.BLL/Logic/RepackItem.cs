/*
 * A plain data holder with auto-properties only and no logic. It carries an item's id, serial,
 * batch serial, product, gtin and sizes, plus type and status as display text.
 */
namespace Solrifen.BLL.Logic
{
    public class RepackItem
    {
        public int id { get; set; }
        public int type { get; set; }
        public string type_text { get; set; }
        public string serial { get; set; }
        public string status_text { get; set; }

        public string batch_serial { get; set; }
        public string product { get; set; }
        public string gtin { get; set; }

        public int size { get; set; }
        public int child_amount { get; set; }
    }

}
