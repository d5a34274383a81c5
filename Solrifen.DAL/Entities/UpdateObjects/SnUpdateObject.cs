/*
 * Holds the widest set of nullable update values among the four update objects. Besides the
 * status, parent_id and warehouse document ids it shares with them, it adds parent_type,
 * requested, product_shelf_date and warehouse_samples_id, and it is the only one that carries that
 * last id.
 */
namespace Solrifen.DAL.Entities.UpdateObjects
{
    using System;

    using Solrifen.DAL.Interfaces;

    public class SnUpdateObject : IUpdateObject
    {
        public byte? status { get; set; }
        public int? parent_id { get; set; }
        public byte? parent_type { get; set; }
        public bool? requested { get; set; }

        public DateTime? product_shelf_date { get; set; }

        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_samples_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
    }
}
