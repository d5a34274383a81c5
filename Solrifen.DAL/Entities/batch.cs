/*
 * Entity for a batch row: a serial, a creation date, a byte status, the creating user and an
 * optional shelf date. Through navigation properties, the rest of the model hangs off a batch:
 * warehouse operation rows, sn rows, @case, pallet and wrapper rows, and one production. The
 * constructor fills every collection with an empty HashSet, so a new batch can take related items
 * right away and be saved with them in one SaveChanges.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class batch
    {
        /// <summary>
        /// All 14 collection properties are set here. A new collection property left out of this
        /// list would start as null, and Add on it would throw.
        /// </summary>
        public batch()
        {
            this.warehouse_samples = new HashSet<warehouse_samples>();
            this.warehouse_repack = new HashSet<warehouse_repack>();
            this.warehouse_unpack = new HashSet<warehouse_unpack>();
            this.warehouse_pack = new HashSet<warehouse_pack>();
            this.warehouse_waste = new HashSet<warehouse_waste>();
            this.warehouse_shipment2batch = new HashSet<warehouse_shipment2batch>();
            this.warehouse_relabeling = new HashSet<warehouse_relabeling>();
            this.sn = new HashSet<sn>();
            this.warehouse_withdrawal2item = new HashSet<warehouse_withdrawal2item>();
            this.warehouse_move_destruction2item = new HashSet<warehouse_move_destruction2item>();
            this.@case = new HashSet<@case>();
            this.pallet = new HashSet<pallet>();
            this.wrapper = new HashSet<wrapper>();
            this.warehouse_return2item = new HashSet<warehouse_return2item>();
        }
    
        public int batch_id { get; set; }
        public string batch_serial { get; set; }
        public System.DateTime create_date { get; set; }
        /// <summary>
        /// A byte status holds values from 0 to 255 only.
        /// </summary>
        public byte batch_status { get; set; }
        public int user_id { get; set; }
        /// <summary>
        /// The shelf date may be null, unlike create_date, which always has a value.
        /// </summary>
        public Nullable<System.DateTime> product_shelf_date { get; set; }
    
        public virtual user user { get; set; }
        public virtual ICollection<warehouse_samples> warehouse_samples { get; set; }
        public virtual ICollection<warehouse_repack> warehouse_repack { get; set; }
        public virtual ICollection<warehouse_unpack> warehouse_unpack { get; set; }
        public virtual ICollection<warehouse_pack> warehouse_pack { get; set; }
        public virtual ICollection<warehouse_waste> warehouse_waste { get; set; }
        public virtual ICollection<warehouse_shipment2batch> warehouse_shipment2batch { get; set; }
        /// <summary>
        /// This is a single reference rather than a collection, so a batch reaches at most one
        /// production through it.
        /// </summary>
        public virtual production production { get; set; }
        public virtual ICollection<warehouse_relabeling> warehouse_relabeling { get; set; }
        public virtual ICollection<sn> sn { get; set; }
        public virtual ICollection<warehouse_withdrawal2item> warehouse_withdrawal2item { get; set; }
        public virtual ICollection<warehouse_move_destruction2item> warehouse_move_destruction2item { get; set; }
        public virtual ICollection<@case> @case { get; set; }
        public virtual ICollection<pallet> pallet { get; set; }
        public virtual ICollection<wrapper> wrapper { get; set; }
        public virtual ICollection<warehouse_return2item> warehouse_return2item { get; set; }
    }
}
