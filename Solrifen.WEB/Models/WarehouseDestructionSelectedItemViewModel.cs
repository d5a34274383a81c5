/*
 * Holds one item picked for destruction: its id, a numeric type with its text, serial, batch and
 * product identifiers. type_text is stored as given, not derived from type.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Выбранный для уничтожения элемент
    /// </summary>
    public class WarehouseDestructionSelectedItemViewModel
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
