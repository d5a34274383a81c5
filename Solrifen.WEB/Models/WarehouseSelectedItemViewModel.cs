/*
 * Holds one selected item, with the same fields as the destruction item model: id, numeric type
 * and its text, serial, batch and product. type_text is stored as given, not derived from type.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Выбранный элемент
    /// </summary>
    public class WarehouseSelectedItemViewModel
    {
        public int id { get; set; }

        public int type { get; set; }
        public string type_text { get; set; }

        public string serial { get; set; }

        public int batch_id { get; set; }
        public string batch_serial { get; set; }

        public string product_name { get; set; }
        public string product_gtin { get; set; }
    }
}
