/*
 * Holds one item chosen for transfer to destruction. It adds a decision text and a numeric
 * destruction type to the usual item fields; the type's display text is derived through
 * DestructionType on each read.
 */
using Solrifen.BLL.Logic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Выбранный для отзыва/уничтожения элемент
    /// </summary>
    public class WarehouseMoveDestructionSelectedItemViewModel
    {
        public int id { get; set; }

        public int type { get; set; }
        public string type_text { get; set; }

        public string serial { get; set; }

        public int batch_id { get; set; }
        public string batch_serial { get; set; }

        public string product_name { get; set; }
        public string product_gtin { get; set; }

        // Решение
        public string decision { get; set; }

        // Тип уничтожения
        public int destruction_type { get; set; }
        /// <summary>
        /// Computed from destruction_type and has no setter, so only destruction_type needs to be
        /// posted back.
        /// </summary>
        public string destruction_type_text => DestructionType.Description(destruction_type);
    }
}
