/*
 * Holds one case row: serial, status byte, parent and child data, batch and product copies, and
 * one nullable id for each warehouse document that can reference it.
 */
using System;

namespace Solrifen.BLL.DTO
{
    public class CaseDTO : AbstractDTO
    {
        
        public DateTime create_date { get; set; }
        public int id { get; set; }
        /// <summary>
        /// Each warehouse id is nullable; null stores no link to that kind of document.
        /// </summary>
        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
        public int production_id { get; set; }
        public string product_name { get; set; }
        public string product_gtin { get; set; }
        public int batch_id { get; set; }
        public string serial { get; set; }
        public byte status { get; set; }
        public string batch_serial { get; set; }
        /// <summary>
        /// Null when the case has no parent.
        /// </summary>
        public int? parent_id { get; set; }
        public string user_name { get; set; }
        public byte? child_type { get; set; }
        public int child_amount { get; set; }
        public int size { get; set; }
    }
}
