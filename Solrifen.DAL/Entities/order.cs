/*
 * Entity for an order: a name, a gtin, an optional shelf life, a quantity and an order name and
 * date.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class order
    {
        public int id { get; set; }
        public string name { get; set; }
        public string gtin { get; set; }
        public Nullable<int> shelf_life { get; set; }
        /// <summary>
        /// quantity is non-nullable, so an order always carries a count, which defaults to 0 on a
        /// new object.
        /// </summary>
        public int quantity { get; set; }
        public string order_name { get; set; }
        public Nullable<System.DateTime> order_date { get; set; }
    }
}
