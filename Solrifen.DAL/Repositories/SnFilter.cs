/*
 * Carries filter values and sort flags as plain settable properties with no logic of its own, so
 * whatever reads it decides how the fields combine. A new instance starts with no lists, every
 * sort flag off and direction_asc true.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;
using System.Data.Entity;

namespace Solrifen.DAL.Repositories
{
    public class SnFilter : IFilter
    {
        /// <summary>
        /// Apart from direction_asc, each assignment here sets the value the property would already
        /// have by default.
        /// </summary>
        public SnFilter()
        {
            batch_id_list = null;
            parent_id_list = null;
            id_list = null;
            get_all_if_not_filtered = false;
            sort_by_date = false;
            sort_by_status = false;
            sort_by_product_gtin = false;
            sort_by_product_name = false;
            sort_by_serial = false;
            sort_by_batch = false;
            direction_asc = true;
        }
        /// <summary>
        /// Nullable scalar criteria such as this one let an unset value be told apart from zero.
        /// </summary>
        public int? id { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }
        public string serial { get; set; }
        /// <summary>
        /// List criteria start null rather than empty, so any reader has to check for null before
        /// using them.
        /// </summary>
        public List<int> batch_id_list { get; set; }
        public string batch_serial { get; set; }
        public int? batch_id { get; set; }
        public int? status { get; set; }
        public List<int> status_list { get; set; }
        public int? parent_id { get; set; }
        public List<int> parent_id_list { get; set; }
        public byte? parent_type { get; set; }
        /// <summary>
        /// Typed as IEnumerable, unlike the other lists, so any sequence can be assigned, not only
        /// a List.
        /// </summary>
        public IEnumerable<int> id_list { get; set; }
        public int? warehouse_samples_id { get; set; }
        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
        public bool serial_strict { get; set; }
        public bool get_all_if_not_filtered { get; set; }  // ставим на чтение всех
        public string date { get; set; }
        public bool sort_by_date { get; set; }
        public bool sort_by_status { get; set; }
        public bool sort_by_product_gtin { get; set; }
        public bool sort_by_product_name { get; set; }
        public bool sort_by_serial { get; set; }
        public bool sort_by_batch { get; set; }
        /// <summary>
        /// True means ascending; because the constructor sets it, ordering stays ascending unless a
        /// caller clears it.
        /// </summary>
        public bool direction_asc { get; set; }
    }
}
