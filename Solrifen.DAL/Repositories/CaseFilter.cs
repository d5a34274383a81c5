/*
 * Carries search and sort criteria for cases as a plain property bag passed around as an IFilter,
 * with no logic beyond the constructor's defaults.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;
using Solrifen.Extensions;
using System.Data.Entity;

namespace Solrifen.DAL.Repositories
{
    public class CaseFilter : IFilter
    {
        /// <summary>
        /// Every flag except direction_asc is already false by default, so a new filter sorts
        /// ascending, has no sort field chosen and has get_all_if_not_filtered off.
        /// </summary>
        public CaseFilter()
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
        public string batch_serial { get; set; }
        public int? batch_id { get; set; }
        public IEnumerable<int> batch_id_list { get; set; }
        public IEnumerable<int> id_list { get; set; }
        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
        public int? id { get; set; }
        public int? status { get; set; }
        public int? parent_id { get; set; }
        public IEnumerable<int> parent_id_list { get; set; }
        public string date { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }
        /// <summary>
        /// Unlike BatchFilter's nullable sort flags, these are plain bools, and the sort direction
        /// is the boolean direction_asc rather than a string.
        /// </summary>
        public bool sort_by_date { get; set; }
        public bool sort_by_status { get; set; }
        public bool sort_by_product_gtin { get; set; }
        public bool sort_by_product_name { get; set; }
        public bool sort_by_serial { get; set; }
        public bool sort_by_batch { get; set; }
        public bool sort_by_child_amount { get; set; }
        public bool direction_asc { get; set; }
        public IEnumerable<byte> status_list { get; set; }
        public bool get_all_if_not_filtered { get; set; }
    }
}
