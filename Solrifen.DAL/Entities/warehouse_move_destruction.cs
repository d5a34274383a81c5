/*
 * Holds document and act numbers and dates, counterparty fields and collections of linked rows.
 * Item lines live in warehouse_move_destruction2item, each with its own decision and
 * destruction_type. The warehouse_destruction documents in its collection refer back through their
 * warehouse_move_destruction_id, as do wrapper rows.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    
    public class warehouse_move_destruction
    {
        /// <summary>
        /// All six collections begin empty rather than null, so they can be enumerated or appended
        /// to straight after construction.
        /// </summary>
        public warehouse_move_destruction()
        {
            this.@case = new HashSet<@case>();
            this.pallet = new HashSet<pallet>();
            this.sn = new HashSet<sn>();
            this.warehouse_destruction = new HashSet<warehouse_destruction>();
            this.warehouse_move_destruction2item = new HashSet<warehouse_move_destruction2item>();
            this.wrapper = new HashSet<wrapper>();
        }
    
        public int id { get; set; }
        public Nullable<System.DateTime> doc_date { get; set; }
        public string doc_number { get; set; }
        /// <summary>
        /// The act number and date are kept separately from doc_number and doc_date; every field in
        /// both pairs is a string or nullable, so any of them can be missing.
        /// </summary>
        public Nullable<System.DateTime> act_date { get; set; }
        public string act_number { get; set; }
        public string counterparty_name { get; set; }
        public string counterparty_address { get; set; }
        public string counterparty_inn { get; set; }
        public string counterparty_identifier { get; set; }
        public string counterparty_kpp { get; set; }
        public Nullable<int> counterparty_form { get; set; }
        /// <summary>
        /// The address is stored twice: as free text in counterparty_address and as the separate
        /// counterparty_fias_aoguid, counterparty_fias_houseguid and counterparty_flat strings.
        /// Nothing in this class keeps the two forms in step.
        /// </summary>
        public string counterparty_fias_aoguid { get; set; }
        public string counterparty_fias_houseguid { get; set; }
        public string counterparty_flat { get; set; }
    
        public virtual ICollection<@case> @case { get; set; }
        public virtual ICollection<pallet> pallet { get; set; }
        public virtual ICollection<sn> sn { get; set; }
        public virtual warehouse warehouse { get; set; }
        public virtual ICollection<warehouse_destruction> warehouse_destruction { get; set; }
        public virtual ICollection<warehouse_move_destruction2item> warehouse_move_destruction2item { get; set; }
        public virtual ICollection<wrapper> wrapper { get; set; }
    }
}
