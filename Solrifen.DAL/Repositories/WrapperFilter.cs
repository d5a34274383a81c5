/*
 * Holds search criteria, sort flags and a sort direction as plain settable properties that
 * implement IFilter; nothing here reads or applies them. Criteria come both as single values, such
 * as batch_id, parent_id or status, and as list forms, such as batch_id_list, parent_id_list,
 * status_list and id_list. Unlike the separate sort_by_ flags, the direction is a single boolean
 * shared by all of them.
 */
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;

namespace Solrifen.DAL.Repositories
{
    public class WrapperFilter : IFilter
    {
        /// <summary>
        /// The constructor spells out the defaults: get_all_if_not_filtered and all seven sort
        /// flags start false and direction_asc starts true, while serial_strict keeps its default
        /// of false and every nullable or reference property stays null.
        /// </summary>
        public WrapperFilter()
        {
            get_all_if_not_filtered = false;

            sort_by_date = false;
            sort_by_status = false;
            sort_by_product_gtin = false;
            sort_by_product_name = false;
            sort_by_serial = false;
            sort_by_batch = false;
            sort_by_child_amount = false;

            direction_asc = true;
        }

        public string serial { get; set; }
        public bool serial_strict { get; set; }

        public int? batch_id { get; set; }
        public List<int> batch_id_list { get; set; }

        public IEnumerable<int> id_list { get; set; }

        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }

        public int? status { get; set; }

        public int? parent_id { get; set; }
        public List<int> parent_id_list { get; set; }

        public string batch_serial { get; set; }

        public string date { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }

        public bool sort_by_date { get; set; }
        public bool sort_by_status { get; set; }
        public bool sort_by_product_gtin { get; set; }
        public bool sort_by_product_name { get; set; }
        public bool sort_by_serial { get; set; }
        public bool sort_by_batch { get; set; }
        public bool sort_by_child_amount { get; set; }

        public bool direction_asc { get; set; }

        public List<int> status_list { get; set; }

        public bool get_all_if_not_filtered { get; set; }
    }
}
