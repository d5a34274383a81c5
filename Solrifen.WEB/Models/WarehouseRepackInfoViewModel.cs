using System.ComponentModel.DataAnnotations;
using System.Web;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Package summary for the repack page, with a link back to its source.
    /// </summary>
    public class WarehouseRepackInfoViewModel
    {
        // Код упаковоки
        public string package_url { get; set; }

        // Серийный номер упаковки
        public string package_serial { get; set; }

        // Тип упаковки
        public int package_type { get; set; }
        /// <summary>
        /// Caption derived from package_type through PackageType.
        /// </summary>
        public string package_type_text => PackageType.Description(package_type);

        // Источник
        public string source_url { get; set; }   // ссылка
        /// <summary>
        /// Source fields link back to the object that opened this page.
        /// </summary>
        public int source_id { get; set; }   // id
        public string source_text { get; set; }   // имя источника

        // ID упаковки
        public int package_id { get; set; }
    }
}
