/*
 * Carries batch list criteria: serial with a strictness flag, product fields, status, one id or an
 * id list, a date string, and an amount with an operation string.
 */
using Solrifen.BLL.Interfaces;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class BatchFilterDTO : IFilterDTO
    {

        public string serial { get; set; }
        public bool serial_strict { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }
        public int? status { get; set; }
        public int? id { get; set; }
        public IEnumerable<int> id_list { get; set; }
        public string date { get; set; }
        /// <summary>
        /// Sort flags are nullable and no constructor sets them, so each starts as null.
        /// </summary>
        public bool? sort_by_date { get; set; }
        public bool? sort_by_status { get; set; }
        public bool? sort_by_product_gtin { get; set; }
        public bool? sort_by_product_name { get; set; }
        public bool? sort_by_serial { get; set; }
        public bool? sort_by_amount { get; set; }
        public string direction { get; set; }
        public int? sn_amount { get; set; }
        public string operation { get; set; }

    }
}
