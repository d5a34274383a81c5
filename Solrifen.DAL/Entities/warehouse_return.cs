/*
 * Holds a free-text reason and counterparty fields. It collects the case, pallet, sn and wrapper
 * rows tied to it and its warehouse_return2item lines. Wrapper rows refer to it through
 * warehouse_return_id, an id that every update object can also set.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    
    public class warehouse_return
    {
        /// <summary>
        /// All five collections start as empty HashSets, so none of them is null on a newly built
        /// instance.
        /// </summary>
        public warehouse_return()
        {
            this.@case = new HashSet<@case>();
            this.pallet = new HashSet<pallet>();
            this.sn = new HashSet<sn>();
            this.warehouse_return2item = new HashSet<warehouse_return2item>();
            this.wrapper = new HashSet<wrapper>();
        }
    
        public int id { get; set; }
        /// <summary>
        /// Unlike the shipment, withdrawal and destruction documents, this entity has no doc_number
        /// or doc_date. The reason is its only text apart from the counterparty fields.
        /// </summary>
        public string reason { get; set; }
        public string counterparty_name { get; set; }
        public string counterparty_address { get; set; }
        public string counterparty_inn { get; set; }
        public string counterparty_identifier { get; set; }
        public string counterparty_kpp { get; set; }
        public Nullable<int> counterparty_form { get; set; }
    
        public virtual ICollection<@case> @case { get; set; }
        public virtual ICollection<pallet> pallet { get; set; }
        public virtual ICollection<sn> sn { get; set; }
        public virtual warehouse warehouse { get; set; }
        public virtual ICollection<warehouse_return2item> warehouse_return2item { get; set; }
        public virtual ICollection<wrapper> wrapper { get; set; }
    }
}
