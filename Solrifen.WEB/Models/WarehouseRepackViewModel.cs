/*
 * Describes a repacking operation on one package: the package's serial, type, id, status and link,
 * its batch and product, and the operation's own status. Operation status text comes from
 * WarehouseOperationsStatus. Package type and package status texts are derived from nullable
 * fields and return an empty string while those fields are unset.
 */
using Solrifen.BLL.Logic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Solrifen.WEB.Models
{
    public class WarehouseRepackViewModel
    {
        /// <summary>
        /// Strings that views show start empty, so a new record renders blanks; date and
        /// package_url stay null, and the nullable package fields stay unset.
        /// </summary>
        public WarehouseRepackViewModel()
        {
            user_id = 0;
            id = 0;
            package_serial = "";
            batch_id = 0;
            batch_serial = "";
            user_name = "";
            product_name = "";
            status = 0;
        }

        // ID
        public int id { get; set; }

        // Дата
        [Display(Name = "Дата")]
        public string date { get; set; }

        // Исполнитель
        public int user_id { get; set; }

        // Информация об упаковке
        public string package_serial { get; set; }
        /// <summary>
        /// Null here means no package is set yet; the derived text properties below test HasValue
        /// before calling PackageType or PackageStatus.
        /// </summary>
        public int? package_type { get; set; }
        public int? package_id { get; set; }
        public int? package_status { get; set; }
        public int batch_id { get; set; }
        public int? child_type { get; set; }
        public string package_url { get; set; }

        [Display(Name = "Номенклатура")]
        public string product_name { get; set; }

        [Display(Name = "Выполнил")]
        public string user_name { get; set; }

        public string status_text => WarehouseOperationsStatus.Description(status);
        public string status_color => WarehouseOperationsStatus.Color(status);
        public int status { get; set; }

        // Серия
        [Display(Name = "Серия")]
        public string batch_serial { get; set; }

        // Тип родительской упаковоки
        [Display(Name = "Тип упаковки")]
        public string package_type_text {
            // Returns "" for an unset package_type instead of passing a default number to
            // PackageType.Description.
            get {
                if (!package_type.HasValue)
                    return "";
                return PackageType.Description(package_type.Value);
            }
        }

        // Статус родительской упаковоки
        [Display(Name = "Статус упаковки")]
        public string package_status_text
        {
            get
            {
                if (!package_status.HasValue)
                    return "";
                // PackageStatus.Description takes a byte, and the explicit cast in the default
                // unchecked context wraps values above 255, e.g. 257 becomes 1.
                return PackageStatus.Description((byte)package_status.Value);
            }
        }

    }
}
