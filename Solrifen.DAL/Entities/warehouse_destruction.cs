/*
 * Holds a document's number and date, a nullable destruction_method code and an optional link to a
 * warehouse_move_destruction. It also collects the case, pallet, sn and wrapper rows tied to it;
 * wrapper rows point back through warehouse_destruction_id.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    
    public class warehouse_destruction
    {
        /// <summary>
        /// Starts every collection as an empty HashSet, so callers can enumerate them or add to
        /// them right after construction without a null check.
        /// </summary>
        public warehouse_destruction()
        {
            this.@case = new HashSet<@case>();
            this.pallet = new HashSet<pallet>();
            this.sn = new HashSet<sn>();
            this.wrapper = new HashSet<wrapper>();
        }
    
        public int id { get; set; }
        public Nullable<System.DateTime> doc_date { get; set; }
        public string doc_number { get; set; }
        public Nullable<int> destruction_method { get; set; }
        /// <summary>
        /// This key sits alongside the warehouse_move_destruction navigation property. That entity
        /// in turn lists its destruction documents in its own warehouse_destruction collection.
        /// </summary>
        public Nullable<int> warehouse_move_destruction_id { get; set; }
    
        public virtual ICollection<@case> @case { get; set; }
        public virtual ICollection<pallet> pallet { get; set; }
        public virtual ICollection<sn> sn { get; set; }
        public virtual warehouse warehouse { get; set; }
        public virtual ICollection<wrapper> wrapper { get; set; }
        public virtual warehouse_move_destruction warehouse_move_destruction { get; set; }
    }
}
