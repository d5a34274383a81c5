/*
 * Represents one serial replacement, old_serial to new_serial, with relabeling_id alongside the
 * warehouse_relabeling navigation property for the owning operation.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    
    public class warehouse_relabeling2item
    {
        public int id { get; set; }
        public Nullable<int> relabeling_id { get; set; }
        public string old_serial { get; set; }
        public string new_serial { get; set; }
    
        public virtual warehouse_relabeling warehouse_relabeling { get; set; }
    }
}
