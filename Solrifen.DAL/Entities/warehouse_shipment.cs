/*
 * Holds a document number and date and customer fields. Batch lines with price and amount live in
 * warehouse_shipment2batch and single items in warehouse_shipment2item. The sn, case, pallet and
 * wrapper collections hold linked rows; wrapper rows refer back through warehouse_shipment_id.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    
    public class warehouse_shipment
    {
        /// <summary>
        /// Six collections are created empty, so a new shipment can take batch lines, item lines
        /// and linked rows without null checks.
        /// </summary>
        public warehouse_shipment()
        {
            this.warehouse_shipment2batch = new HashSet<warehouse_shipment2batch>();
            this.warehouse_shipment2item = new HashSet<warehouse_shipment2item>();
            this.sn = new HashSet<sn>();
            this.@case = new HashSet<@case>();
            this.pallet = new HashSet<pallet>();
            this.wrapper = new HashSet<wrapper>();
        }
    
        public int id { get; set; }
        public string doc_number { get; set; }
        public Nullable<System.DateTime> doc_date { get; set; }
        /// <summary>
        /// The customer fields are plain strings stored on the shipment; there is no navigation
        /// property to a counterparty entity.
        /// </summary>
        public string customer_name { get; set; }
        public string customer_address { get; set; }
        public string customer_inn { get; set; }
        public string customer_identifier { get; set; }
        public string customer_kpp { get; set; }
    
        public virtual warehouse warehouse { get; set; }
        public virtual ICollection<warehouse_shipment2batch> warehouse_shipment2batch { get; set; }
        public virtual ICollection<warehouse_shipment2item> warehouse_shipment2item { get; set; }
        public virtual ICollection<sn> sn { get; set; }
        public virtual ICollection<@case> @case { get; set; }
        public virtual ICollection<pallet> pallet { get; set; }
        public virtual ICollection<wrapper> wrapper { get; set; }
    }
}
