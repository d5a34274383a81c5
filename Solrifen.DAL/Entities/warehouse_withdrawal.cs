/*
 * Holds a date, a number and a nullable withdrawal_type code. Its item lines live in
 * warehouse_withdrawal2item, which the constructor creates empty so that it is never null.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    
    public class warehouse_withdrawal
    {
        public warehouse_withdrawal()
        {
            this.warehouse_withdrawal2item = new HashSet<warehouse_withdrawal2item>();
        }
    
        public int id { get; set; }
        public Nullable<System.DateTime> doc_date { get; set; }
        public string doc_number { get; set; }
        public Nullable<int> withdrawal_type { get; set; }
    
        public virtual warehouse warehouse { get; set; }
        public virtual ICollection<warehouse_withdrawal2item> warehouse_withdrawal2item { get; set; }
    }
}
