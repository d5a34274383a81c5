/*
 * Entity for a medicine: a name, a gtin and an optional shelf life.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class medicine
    {
        public int id { get; set; }
        public string name { get; set; }
        public string gtin { get; set; }
        /// <summary>
        /// The shelf life is nullable int, and this class does not state its unit.
        /// </summary>
        public Nullable<int> product_shelf_life { get; set; }
    }
}
