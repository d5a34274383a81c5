/*
 * Represents one line of a warehouse_return, naming an item by type, id and serial with an
 * optional batch. Its return_id sits beside the warehouse_return navigation property.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    
    public class warehouse_return2item
    {
        public int id { get; set; }
        public Nullable<int> return_id { get; set; }
        public Nullable<int> item_id { get; set; }
        public Nullable<int> item_type { get; set; }
        public string item_serial { get; set; }
        public Nullable<int> batch_id { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse_return warehouse_return { get; set; }
    }
}
