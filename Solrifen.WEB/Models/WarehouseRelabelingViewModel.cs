/*
 * Describes an editable relabeling operation for one batch and product. It carries header fields
 * and an items list of old and new marking codes; status text and colour are derived from status
 * through WarehouseOperationsStatus.
 */
using Solrifen.BLL.Logic;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Solrifen.WEB.Models
{
    public class WarehouseRelabelingViewModel
    {
        /// <summary>
        /// A new record gets id 0, status 0, user 0 and an empty user name. items starts as an
        /// empty list, so a view can iterate it before any codes are added.
        /// </summary>
        public WarehouseRelabelingViewModel()
        {
            user_id = 0;
            id = 0;
            user_name = "";
            status = 0;

            items = new List<WarehouseRelabelingItemViewModel>();
        }

        // ID
        public int id { get; set; }

        // Статус
        public int status { get; set; }
        /// <summary>
        /// Has no setter and is read from WarehouseOperationsStatus each time, so it always follows
        /// the current status.
        /// </summary>
        [Display(Name = "Статус")]
        public string status_text => WarehouseOperationsStatus.Description(status);

        public string status_color => WarehouseOperationsStatus.Color(status);

        // Дата
        [Display(Name = "Дата")]
        public string date { get; set; }

        // Исполнитель
        public int user_id { get; set; }
        [Display(Name = "Выполнил")]
        public string user_name { get; set; }

        // Серия
        public int batch_id { get; set; }
        [Display(Name = "Серия")]
        public string batch_serial { get; set; }

        // Наименование товара
        [Display(Name = "Номенклатура")]
        public string product_name { get; set; }

        // GTIN
        [Display(Name = "GTIN")]
        public string gtin { get; set; }

        // Элементы
        public List<WarehouseRelabelingItemViewModel> items { get; set; }
    }
}
