namespace Solrifen.DAL.Entities
{
    using System;
    
    /// <summary>
    /// Represents one batch line of a warehouse_shipment. It has a required batch_id and amount,
    /// and a nullable price, nds, include_nds and an int selected value, so a line can exist before
    /// it is priced.
    /// </summary>
    public class warehouse_shipment2batch
    {
        public int id { get; set; }
        public Nullable<int> shipment_id { get; set; }
        public int batch_id { get; set; }
        public Nullable<int> selected { get; set; }
        public Nullable<decimal> price { get; set; }
        public Nullable<decimal> nds { get; set; }
        public int amount { get; set; }
        public Nullable<bool> include_nds { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse_shipment warehouse_shipment { get; set; }
    }
}
