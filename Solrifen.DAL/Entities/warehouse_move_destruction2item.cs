/*
 * Represents one line of a warehouse_move_destruction and names an item by type, id and serial. It
 * records a decision string and a nullable destruction_type, and it can link a batch;
 * move_destruction_id sits beside the owning document's navigation property.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    
    public class warehouse_move_destruction2item
    {
        public int id { get; set; }
        public Nullable<int> move_destruction_id { get; set; }
        public Nullable<int> item_type { get; set; }
        public Nullable<int> item_id { get; set; }
        public string item_serial { get; set; }
        public string decision { get; set; }
        public Nullable<int> destruction_type { get; set; }
        public Nullable<int> batch_id { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse_move_destruction warehouse_move_destruction { get; set; }
    }
}
