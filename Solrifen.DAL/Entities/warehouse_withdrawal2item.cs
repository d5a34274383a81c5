namespace Solrifen.DAL.Entities
{
    using System;
    
    /// <summary>
    /// Represents one line of a warehouse_withdrawal, naming an item by type, id and serial with an
    /// optional batch. Its withdrawal_id sits beside the navigation property to the owning
    /// document.
    /// </summary>
    public class warehouse_withdrawal2item
    {
        public int id { get; set; }
        public Nullable<int> withdrawal_id { get; set; }
        public Nullable<int> item_id { get; set; }
        public Nullable<int> item_type { get; set; }
        public string item_serial { get; set; }
        public Nullable<int> batch_id { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse_withdrawal warehouse_withdrawal { get; set; }
    }
}
