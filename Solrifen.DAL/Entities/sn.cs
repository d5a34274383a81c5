/*
 * Entity for an sn row. It always has a serial, a batch_id, a byte status and a date. It may also
 * have a shelf date, a parent reference and an id for each kind of warehouse document that has
 * touched it. Navigation properties cover the batch and six of those documents.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class sn
    {
        public int id { get; set; }
        public string serial { get; set; }
        public int batch_id { get; set; }
        public byte status { get; set; }
        public System.DateTime date { get; set; }
        /// <summary>
        /// requested is nullable bool, so null stays distinct from false.
        /// </summary>
        public Nullable<bool> requested { get; set; }
        public Nullable<System.DateTime> product_shelf_date { get; set; }
        /// <summary>
        /// parent_id and parent_type have no navigation property. Finding the parent needs an
        /// explicit query that uses these stored values.
        /// </summary>
        public Nullable<int> parent_id { get; set; }
        public Nullable<byte> parent_type { get; set; }
        /// <summary>
        /// Each nullable warehouse id stays null until the sn is assigned to that document.
        /// warehouse_withdrawal_id is the only one without a matching navigation property here.
        /// </summary>
        public Nullable<int> warehouse_samples_id { get; set; }
        public Nullable<int> warehouse_shipment_id { get; set; }
        public Nullable<int> warehouse_relabeling_id { get; set; }
        public Nullable<int> warehouse_withdrawal_id { get; set; }
        public Nullable<int> warehouse_move_destruction_id { get; set; }
        public Nullable<int> warehouse_return_id { get; set; }
        public Nullable<int> warehouse_destruction_id { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse_samples warehouse_samples { get; set; }
        public virtual warehouse_shipment warehouse_shipment { get; set; }
        public virtual warehouse_relabeling warehouse_relabeling { get; set; }
        public virtual warehouse_destruction warehouse_destruction { get; set; }
        public virtual warehouse_move_destruction warehouse_move_destruction { get; set; }
        public virtual warehouse_return warehouse_return { get; set; }
    }
}
