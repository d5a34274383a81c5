/*
 * Holds a serial within a required batch, a creation date, a status byte, a child type and count,
 * a size, optional production and parent ids, and one nullable id for each warehouse document type
 * it can be attached to.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    
    public class wrapper
    {
        public int id { get; set; }
        public int batch_id { get; set; }
        public string serial { get; set; }
        public Nullable<System.DateTime> create_date { get; set; }
        /// <summary>
        /// The status is a non-nullable byte, so a new wrapper starts at 0. WrapperUpdateObject
        /// exposes it as byte?, so an update can leave it out.
        /// </summary>
        public byte status { get; set; }
        public Nullable<byte> child_type { get; set; }
        public Nullable<int> child_amount { get; set; }
        public Nullable<int> production_id { get; set; }
        /// <summary>
        /// The parent_id is a bare int with no navigation property here, so callers must resolve
        /// the parent row themselves.
        /// </summary>
        public Nullable<int> parent_id { get; set; }
        public Nullable<int> size { get; set; }
        /// <summary>
        /// WrapperUpdateObject declares each of these five document ids under the same name, so a
        /// filtered update can set them.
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
