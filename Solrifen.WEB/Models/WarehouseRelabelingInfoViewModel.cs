/*
 * Holds a relabeling operation for display: its date, source link, batch, product and the list of
 * old and new marking code pairs.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Solrifen.WEB.Models
{
    public class WarehouseRelabelingInfoViewModel
    {
        /// <summary>
        /// ChildList starts empty, so a record with no pairs renders an empty list instead of
        /// failing on null. The setter still lets the whole list be replaced.
        /// </summary>
        public WarehouseRelabelingInfoViewModel()
        {
            ChildList = new List<WarehouseRelabelingItemViewModel>();
        }
        // Ид
        public int id { get; set; }

        // Дата
        [Display(Name = "Дата")]
        public string date { get; set; }

        // Источник
        public string source_url { get; set; }   // ссылка
        public int source_id { get; set; }   // id
        public string source_text { get; set; }   // имя источника

        //Серия
        public string batch_url { get; set; }
        public string batch_serial { get; set; }

        // Товар
        public string product_name { get; set; }
        public string gtin { get; set; }

        // Список упаковок
        public List<WarehouseRelabelingItemViewModel> ChildList { get; set; }
    }
}
