/*
 * Holds an optional batch link, a nullable amount, a document number and date, and the sn rows
 * tied to it. The constructor creates that collection empty instead of null, and SnUpdateObject's
 * warehouse_samples_id can set the link.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    
    public class warehouse_samples
    {
        public warehouse_samples()
        {
            this.sn = new HashSet<sn>();
        }
    
        public int id { get; set; }
        public Nullable<int> batch_id { get; set; }
        public Nullable<int> amount { get; set; }
        public string doc_number { get; set; }
        public Nullable<System.DateTime> doc_date { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse warehouse { get; set; }
        public virtual ICollection<sn> sn { get; set; }
    }
}
