/*
 * Holds one optional batch and two collections. The warehouse_relabeling2item rows each pair an
 * old serial with a new one, and the sn collection links rows of that type.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    
    public class warehouse_relabeling
    {
        /// <summary>
        /// Both collections begin empty, never null, right after construction.
        /// </summary>
        public warehouse_relabeling()
        {
            this.sn = new HashSet<sn>();
            this.warehouse_relabeling2item = new HashSet<warehouse_relabeling2item>();
        }
    
        public int id { get; set; }
        public Nullable<int> batch_id { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse warehouse { get; set; }
        public virtual ICollection<sn> sn { get; set; }
        public virtual ICollection<warehouse_relabeling2item> warehouse_relabeling2item { get; set; }
    }
}
