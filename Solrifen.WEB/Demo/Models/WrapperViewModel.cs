/*
 * Describes one aggregated package for display: its level, capacity, child type and count, along
 * with its batch, product, creator, parent package and linked warehouse operations. The
 * constructor creates linkedTables as an empty list. Status text and child-type text are looked up
 * through PackageStatus and PackageType on every read. ToString returns the serial prefixed with
 * the GS1 "(00)" identifier.
 */
using Solrifen.BLL.Logic;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Solrifen.WEB.Demo.Models
{
    public class WrapperViewModel
    {
        public List<LinkedTableViewModel> linkedTables;
        public WrapperViewModel()
        {
            this.linkedTables = new List<LinkedTableViewModel>();
        }

        [Display(Name = "Дата")]
        public DateTime create_date { get; set; }

        public int id { get; set; }

        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
        public int? warehouse_destruction_id { get; set; }

        public int batch_id { get; set; }

        [Display(Name = "Вместимость")]
        public int size { get; set; }
        public int? production_id { get; set; }
        [Display(Name = "Серийный номер")]
        public string serial { get; set; }

        public int status { get; set; }
        [Display(Name = "Серия")] 
        public string batch_serial { get; set; }
        [Display(Name = "GTIN")] 
        public string product_gtin { get; set; }
        [Display(Name = "Номенклатура")] 
        public string product_name { get; set; }
        [Display(Name = "ТНВЭД")] 
        public string product_tnved { get; set; }
        [Display(Name = "Создал")] 
        public string user_name { get; set; }

        public string company_code { get; set; }
        public int level { get; set; }
        public string image { get; set; }
        public byte child_type { get; set; }
        [Display(Name = "Количество")]
        public int child_amount { get; set; }
        public int? parent_id { get; set; }
        public string parent_serial { get; set; }

        [Display(Name = "Тип вложений")]
        public string child_type_text { get { return PackageType.Description((int)child_type); } }

        public string status_text {
            // status is held as an int and cast to byte for PackageStatus, so only values from 0
            // to 255 keep their meaning.
            get { return PackageStatus.Description((byte)status); } }
        public string status_color { get { return PackageStatus.Color((byte)status); } }

        public override string ToString()
        {
            // In GS1's bracketed human-readable form, "(00)" marks an SSCC, so serial "123" yields
            // "(00)123".
            return String.Format("(00){0}", serial);
        }
    }
}
