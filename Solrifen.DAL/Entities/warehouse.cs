/*
 * Entity for a warehouse operation header: an int type, a date, a user, a status, a parameter
 * string and an optional ERP flag. It has one single reference to each operation-detail entity:
 * samples, repack, unpack, pack, waste, shipment, relabeling, withdrawal, destruction,
 * move_destruction and return. It has no collections, so it needs no constructor.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class warehouse
    {
        public int id { get; set; }
        /// <summary>
        /// type is a plain int. This class does not tie its value to any of the detail references
        /// below.
        /// </summary>
        public int type { get; set; }
        public System.DateTime date { get; set; }
        public int user_id { get; set; }
        public string parameter { get; set; }
        public int status { get; set; }
        /// <summary>
        /// from_erp is nullable bool, so null stays distinct from false.
        /// </summary>
        public Nullable<bool> from_erp { get; set; }
    
        public virtual user user { get; set; }
        /// <summary>
        /// Each detail reference holds at most one object, so a warehouse row reaches at most one
        /// detail of each kind.
        /// </summary>
        public virtual warehouse_samples warehouse_samples { get; set; }
        public virtual warehouse_repack warehouse_repack { get; set; }
        public virtual warehouse_unpack warehouse_unpack { get; set; }
        public virtual warehouse_pack warehouse_pack { get; set; }
        public virtual warehouse_waste warehouse_waste { get; set; }
        public virtual warehouse_shipment warehouse_shipment { get; set; }
        public virtual warehouse_relabeling warehouse_relabeling { get; set; }
        public virtual warehouse_withdrawal warehouse_withdrawal { get; set; }
        public virtual warehouse_destruction warehouse_destruction { get; set; }
        public virtual warehouse_move_destruction warehouse_move_destruction { get; set; }
        public virtual warehouse_return warehouse_return { get; set; }
    }
}
