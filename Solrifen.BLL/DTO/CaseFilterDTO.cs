/*
 * Carries case list criteria: serial with strictness, single ids and id lists for cases, batches,
 * parents and statuses, warehouse document ids, text fields for date and product, and sort flags
 * with a boolean direction.
 */
using Solrifen.BLL.Interfaces;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class CaseFilterDTO : IFilterDTO
    {
        /// <summary>
        /// Sets every sort flag false, direction_asc true and get_all_if_not_filtered false, so a
        /// new filter sorts ascending with no column chosen. The bools would already be false, so
        /// only direction_asc changes anything.
        /// </summary>
        public CaseFilterDTO()
        {
            direction_asc = true;
            sort_by_date = false;
            sort_by_status = false;
            sort_by_product_gtin = false;
            sort_by_product_name = false;
            sort_by_serial = false;
            sort_by_batch = false;
            sort_by_child_amount = false;
            get_all_if_not_filtered = false;
        }
        public string serial { get; set; }
        public bool serial_strict { get; set; }
        /// <summary>
        /// List fields stay null until set; the class does not check them against the single-value
        /// fields such as batch_id.
        /// </summary>
        public IEnumerable<int> batch_id_list { get; set; }
        public IEnumerable<int> id_list { get; set; }
        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
        public string batch_serial { get; set; }
        public int? batch_id { get; set; }
        public int? id { get; set; }
        public int? status { get; set; }
        public int? parent_id { get; set; }
        public IEnumerable<int> parent_id_list { get; set; }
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
        public IEnumerable<int> status_list { get; set; }
        public bool get_all_if_not_filtered { get; set; }
    }
}
