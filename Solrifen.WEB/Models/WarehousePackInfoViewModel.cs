using System.ComponentModel.DataAnnotations;
using System.Web;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Summary of a parent package and the batch of its child packages for the packing page.
    /// </summary>
    public class WarehousePackInfoViewModel
    {
        // Код родительской упаковоки
        public string package_url { get; set; }

        // Серийный номер родительской упаковки
        public string package_serial { get; set; }

        // Тип родительской упаковки
        public int package_type { get; set; }
        /// <summary>
        /// Caption derived from package_type through PackageType.
        /// </summary>
        public string package_type_text => PackageType.Description(package_type);

        // ID родительской упаковки
        public int package_id { get; set; }

        // Наименование товара
        public string product_name { get; set; }

        // Серия дочерних упаковок
        public string batch_serial { get; set; }

        // Ссылка на серию
        public string batch_url { get; set; }

        // Источник
        public string source_url { get; set; }   // ссылка
        public int source_id { get; set; }   // id
        public string source_text { get; set; }   // имя источника
    }
}
