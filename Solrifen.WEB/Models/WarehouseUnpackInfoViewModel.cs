using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Package summary for the unpack page.
    /// </summary>
    public class WarehouseUnpackInfoViewModel
    {
        // Серийный номер упаковки
        public string package_serial { get; set; }

        // Код упаковки
        public string package_url { get; set; }

        // Тип упаковки
        public int package_type { get; set; }
        /// <summary>
        /// Caption derived from package_type through PackageType.
        /// </summary>
        public string package_type_text => PackageType.Description(package_type);

        // Источник
        public string source_url { get; set; }   // ссылка
        public int source_id { get; set; }   // id
        public string source_text { get; set; }   // имя источника

        // ID упаковки
        public int package_id { get; set; }
    }

    /// <summary>
    /// Дочерняя упаковка
    /// </summary>
    public class WarehouseUnpackItemViewModel
    {
        // Серийный номер дочерней упаковки
        public string serial { get; set; }

        public string package_type_text { get; set; }

        // Тип упаковки
        public int package_type { get; set; }

        public string product_name { get; set; }

        public string batch_serial { get; set; }

        public string package_status_text { get; set; }
    }
}
