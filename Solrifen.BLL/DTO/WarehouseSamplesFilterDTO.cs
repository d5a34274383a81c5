/*
 * Carries samples list criteria: batch serial, optional status, document number, a document date
 * as DateTime? and a separate date string, nullable sort flags and a direction string.
 */
using Solrifen.BLL.Interfaces;
using System;

namespace Solrifen.BLL.DTO
{
    public class WarehouseSamplesFilterDTO: IFilterDTO
    {
        public string batch_serial { get; set; }
        public int? status { get; set; }
        public string doc_number { get; set; }
        public DateTime? doc_date { get; set; }
        public string date { get; set; }
        /// <summary>
        /// No constructor sets these flags, so each starts as null rather than false.
        /// </summary>
        public bool? sort_by_date { get; set; }
        public bool? sort_by_status { get; set; }
        public bool? sort_by_product_gtin { get; set; }
        public bool? sort_by_product_name { get; set; }
        public bool? sort_by_order_name { get; set; }
        public bool? sort_by_batch { get; set; }
        public bool? sort_by_sn_amount { get; set; }
        public bool? sort_by_equipment { get; set; }
        public bool? sort_by_id { get; set; }
        public string direction { get; set; }
    }
}
