using System.Web;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// One sampled package: its marking code and product.
    /// </summary>
    public class WarehouseSampleViewModel
    {
        // Ид записи
        public int id { get; set; }

        // Код маркировки
        public string serial { get; set; }

        // Наименование товара
        public string product_name { get; set; }

        // GTIN
        public string gtin { get; set; }
    }
}
