/*
 * Holds one control operation record, shaped like the sample-selection model. Its status text and
 * colour come from ControlStatus rather than WarehouseOperationsStatus, and it adds a caption
 * built from the record id.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Контроль
    /// </summary>
    public class WarehouseControlViewModel
    {
        public WarehouseControlViewModel()
        {
            status = 0;
            user_id = 0;
            user_name = "";
        }

        public int id { get; set; }

        /// <summary>
        /// Derived from status through ControlStatus on every read; it has no setter, so posted
        /// values for it are ignored.
        /// </summary>
        [Display(Name = "Статус")]
        public string status_text => ControlStatus.Description(status);

        public string status_color => ControlStatus.Color(status);

        public int user_id { get; set; }

        [Display(Name = "Выполнил")]
        public string user_name { get; set; }

        [Display(Name = "Статус")]
        public int status { get; set; }

        // Серия
        public int? batch_id { get; set; }
        [Display(Name = "Серия")]
        public string batch_serial { get; set; }

        // Количество
        [Display(Name = "Количество")]
        public int? amount { get; set; }

        // Документ
        [Display(Name = "Номер документа")]
        public string doc_number { get; set; }

        [Display(Name = "Дата")]
        public string doc_date { get; set; }

        [Display(Name = "Добалено")]
        public string date { get; set; }

        /// <summary>
        /// Built from id on each read, e.g. id 42 gives "Отбор образцов № 42"; a new model with id
        /// 0 gives "№ 0".
        /// </summary>
        public string control_text => $"Отбор образцов № {id}";
    }
}
