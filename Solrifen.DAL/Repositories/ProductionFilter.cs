/*
 * Carries optional criteria for querying production records and implements IFilter, so it can be
 * passed where the repository interface expects a filter. Nullable types let each criterion and
 * each sort_by flag stay unset.
 */
using AutoMapper;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;
using System.Data.Entity;

namespace Solrifen.DAL.Repositories
{
    public class ProductionFilter : IFilter
    {
        public int? equipment_id { get; set; }
        public string GTIN { get; set; }
        public string batch_serial { get; set; }
        public int? status { get; set; }
        public int? batch_id { get; set; }
        public string order_name { get; set; }
        public string date { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }
        public bool? sort_by_date { get; set; }
        public bool? sort_by_status { get; set; }
        public bool? sort_by_product_gtin { get; set; }
        public bool? sort_by_product_name { get; set; }
        public bool? sort_by_order_name { get; set; }
        public bool? sort_by_batch { get; set; }
        public bool? sort_by_sn_amount { get; set; }
        public bool? sort_by_equipment { get; set; }
        public bool? sort_by_id { get; set; }
        /// <summary>
        /// Kept as free text, so any check of its value happens outside this class.
        /// </summary>
        public string direction { get; set; }
        public List<int> status_list { get; set; }
        /// <summary>
        /// A public field, not a property, and null until assigned, so code reading it must check
        /// for null before enumerating.
        /// </summary>
        public List<int> id_list = null;
    }
}
