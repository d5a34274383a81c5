/*
 * Holds one batch's identity, product, production date and amounts per level (serial numbers,
 * wrappers, cases, pallets) as flat data for display.
 */
using System;

namespace Solrifen.WEB.Demo.Models
{
    public class BatchInfoViewModel
    {
        public int batch_id { get; set; }
        public string batch_serial { get; set; }
        public string product_name { get; set; }
        public string product_gtin { get; set; }
        public DateTime production_date { get; set; }
        public int sn_amount { get; set; }
        public int wrapper_amount { get; set; }
        public int case_amount { get; set; }
        public int pallet_amount { get; set; }
    }
}
