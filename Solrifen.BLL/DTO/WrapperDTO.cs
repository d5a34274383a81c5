/*
 * Data carrier for a wrapper record: creation date, production, product and batch details, serial,
 * status, links to warehouse documents, and parent and child data.
 */
using System;

namespace Solrifen.BLL.DTO
{
    public class WrapperDTO : AbstractDTO
    {
        public DateTime create_date { get; set; }

        public int id { get; set; }

        public int production_id { get; set; }

        public string product_name { get; set; }

        public string product_gtin { get; set; }

        public int batch_id { get; set; }

        /// <summary>
        /// Each warehouse link is nullable, so a wrapper can be tied to none, some or all of
        /// shipment, withdrawal, move destruction, destruction and return.
        /// </summary>
        public int? warehouse_shipment_id { get; set; }

        public int? warehouse_withdrawal_id { get; set; }

        public int? warehouse_move_destruction_id { get; set; }

        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }

        public string serial { get; set; }

        /// <summary>
        /// A byte here, while the wrapper filter uses int for status and status_list.
        /// </summary>
        public byte status { get; set; }

        public string batch_serial { get; set; }

        public string user_name { get; set; }

        public byte? child_type { get; set; }

        public int child_amount { get; set; }

        /// <summary>
        /// A wrapper can have no parent; child_type is nullable too, while child_amount and size
        /// are plain ints that default to 0.
        /// </summary>
        public int? parent_id { get; set; }

        public int size { get; set; }
    }
}
