namespace Solrifen.DAL.Entities
{
    using System;
    
    /// <summary>
    /// Represents one item line of a warehouse_shipment: a required item_id and item_type, with a
    /// nullable shipment_id alongside the warehouse_shipment navigation property.
    /// </summary>
    public class warehouse_shipment2item
    {
        public int id { get; set; }
        public Nullable<int> shipment_id { get; set; }
        public int item_id { get; set; }
        public int item_type { get; set; }
    
        public virtual warehouse_shipment warehouse_shipment { get; set; }
    }
}
