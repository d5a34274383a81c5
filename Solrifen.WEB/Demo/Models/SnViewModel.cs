/*
 * Describes one serial-numbered unit for display: its batch, product, creator, expiry date, label
 * image, parent package and the warehouse operations it is linked to. Status text and color are
 * looked up in PackageStatus on every read. The constructor creates linkedTables as an empty list,
 * so views can enumerate it or add to it without checking for null.
 */
using Solrifen.BLL.Logic;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Solrifen.WEB.Demo.Models
{
    public class SnViewModel
    {
        public List<LinkedTableViewModel> linkedTables;
        public SnViewModel()
        {
            this.linkedTables = new List<LinkedTableViewModel>();
        }

        [Key]
        public int id { get; set; }

        /// <summary>
        /// Each nullable id points to one kind of warehouse operation and is null when the unit has
        /// none of that kind.
        /// </summary>
        public int? warehouse_samples_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
        public int? warehouse_destruction_id { get; set; }

        [Display(Name = "Дата")]
        public DateTime date { get; set; }
        [Display(Name = "Дата")]
        public DateTime last_change_date { get; set; }

        public int? warehouse_shipment_id { get; set; }
        /// <summary>
        /// Kept as a byte and passed to PackageStatus unchanged; WrapperViewModel stores its status
        /// as an int and casts it instead.
        /// </summary>
        public byte status { get; set; }
        public int batch_id { get; set; }
        [Display(Name = "Серия")] 
        public string batch_serial { get; set; }
        [Display(Name = "Статус")] 
        public string status_text { get { return PackageStatus.Description(this.status); } }
        public string status_color { get { return PackageStatus.Color(this.status); } }
        [Display(Name = "Серийный номер")]
        public string serial { get; set; }
        [Display(Name = "GTIN")] 
        public string product_gtin { get; set; }
        [Display(Name = "Номенклатура")] 
        public string product_name { get; set; }
        public int? production_id { get; set; }
        [Display(Name = "Создал")]
        public string user_name { get; set; }
        public string image { get; set; }

        [Display(Name = "Срок годности")] 
        public DateTime? product_shelf_date { get; set; }

        public int? parent_id { get; set; }

        public byte? parent_type { get; set; }

        public string parent_serial { get; set; }

        public string retrieve_purpose_text { get; set; }
    }
}
