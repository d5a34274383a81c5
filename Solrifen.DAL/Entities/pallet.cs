/*
 * Entity for a pallet row. It always has a batch_id and a serial. It may also link to a production
 * and to one warehouse document of each kind: shipment, withdrawal, move_destruction, return and
 * destruction. Its columns match @case except for parent_id, which pallet lacks.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class pallet
    {
        public int id { get; set; }
        public int batch_id { get; set; }
        public string serial { get; set; }
        public Nullable<int> production_id { get; set; }
        /// <summary>
        /// child_amount, child_type and size are nullable, so they may be filled in after the
        /// pallet is created.
        /// </summary>
        public Nullable<int> child_amount { get; set; }
        public Nullable<System.DateTime> create_date { get; set; }
        /// <summary>
        /// A byte status, so values range from 0 to 255.
        /// </summary>
        public byte status { get; set; }
        public Nullable<byte> child_type { get; set; }
        public Nullable<int> size { get; set; }
        /// <summary>
        /// Each nullable warehouse id stays null until the pallet is assigned to that document.
        /// </summary>
        public Nullable<int> warehouse_shipment_id { get; set; }
        public Nullable<int> warehouse_withdrawal_id { get; set; }
        public Nullable<int> warehouse_move_destruction_id { get; set; }
        public Nullable<int> warehouse_return_id { get; set; }
        public Nullable<int> warehouse_destruction_id { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual production production { get; set; }
        public virtual warehouse_shipment warehouse_shipment { get; set; }
        public virtual warehouse_destruction warehouse_destruction { get; set; }
        public virtual warehouse_move_destruction warehouse_move_destruction { get; set; }
        public virtual warehouse_return warehouse_return { get; set; }
    }
}
