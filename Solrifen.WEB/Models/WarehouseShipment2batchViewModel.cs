using System.Web;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Серия под отправку
    /// </summary>
    public class WarehouseShipment2batchViewModel
    {
        /// <summary>
        /// One batch row for shipment: the stock on hand and the amount chosen from it.
        /// </summary>
        public int batch_id { get; set; }
        
        // Остаток на складе
        public int amount { get; set; }

        // Выбранное количество
        public int selected { get; set; }

        // Цена
        public decimal price { get; set; }

        // Цена включает НДС
        public bool include_nds { get; set; }

        // НДС
        public decimal nds { get; set; }
        
        // Имя серии
        public string batch_serial { get; set; }

        // Наименование
        public string product_name { get; set; }

        // GTIN
        public string product_gtin { get; set; }
    }
}
