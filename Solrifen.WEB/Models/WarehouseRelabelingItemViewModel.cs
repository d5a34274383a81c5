using System.Web;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Выбранный для перемаркировки элемент
    /// </summary>
    public class WarehouseRelabelingItemViewModel
    {
        // Старый код маркировки
        public string old_serial { get; set; }

        // Новый код маркировки
        public string new_serial { get; set; }
    }
}
