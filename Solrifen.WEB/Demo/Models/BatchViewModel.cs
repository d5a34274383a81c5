/*
 * Carries one batch to its views, with stored fields plus texts derived on read. The status text
 * and color come from the batch_status byte through BatchStatus each time they are read, so they
 * follow the current byte. The shelf date text comes from DateHelper only when a date was set. The
 * default DateTime.MinValue means no date and gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Solrifen.DAL.Entities;
using Solrifen.WEB.Demo.Util;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Demo.Models
{
    public class LinkedTableViewModel
    {
        public string table { get; set; }
        public string info { get; set; }
        public string url { get; set; }
    }

    public class BatchProductionItemViewModel
    {
        public string controller { get; set; }
        public string type_text { get; set; }
        public int amount { get; set; }
    }

    public class BatchViewModel
    {
        /// <summary>
        /// Production items per level, each with a controller, a type text and an amount; it starts
        /// empty and the caller fills it.
        /// </summary>
        public List<BatchProductionItemViewModel> productionItems;

        /// <summary>
        /// Tables linked to the batch, each with a url; it starts empty and the caller fills it.
        /// </summary>
        public List<LinkedTableViewModel> linkedTables;

        /// <summary>
        /// Creating both lists here lets views add to them or loop over them without null checks.
        /// </summary>
        public BatchViewModel()
        {
            productionItems = new List<BatchProductionItemViewModel>();
            linkedTables = new List<LinkedTableViewModel>();
        }

        [Key]
        public int batch_id { get; set; }

        [Display(Name = "Дата")]
        public DateTime create_date { get; set; }

        [Display(Name = "Дата")]
        public DateTime last_change_date { get; set; }

        /// <summary>
        /// Raw status code; status_text and status_color read it through BatchStatus.
        /// </summary>
        public byte batch_status { get; set; }

        public int? production_id { get; set; }

        [Display(Name = "GTIN")]
        public string product_gtin { get; set; }

        [Display(Name = "Объем серии")]
        public int sn_amount { get; set; }

        [Display(Name = "Номер серии")]
        public string batch_serial { get; set; }

        [Display(Name = "Номенклатура")]
        public string product_name { get; set; }

        

        [Display(Name = "Создал")]
        public string user_name { get; set; }

        [Display(Name = "Пользователь")]
        public string user_login { get; set; }

        public string status_text
        {
            get
            {
                
                return BatchStatus.Description(batch_status);
            }
        }

        public string status_color
        {
            get
            {
                  return BatchStatus.Color(batch_status);
            }
        }

        /// <summary>
        /// These counts are held apart from sn_amount, and nothing in this class relates them.
        /// </summary>
        public int sn_count { get; set; }
        public int wrapper_count { get; set; }
        public int case_count { get; set; }
        public int pallet_count { get; set; }

        public DateTime product_shelf_date { get; set; }

        public string product_shelf_date_text
        {
            get
            {
                // MinValue is the default of an unset DateTime, so here it stands for no shelf
                // date.
                if (product_shelf_date != DateTime.MinValue)
                {
                    return DateHelper.ShelfDate(product_shelf_date);
                }

                return "";
            }
        }
    }
}
