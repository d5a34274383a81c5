/*
 * Mapping row that pairs a gtin string with an article string for one equipment. Its equipment_id
 * cannot be null.
 */
namespace Solrifen.DAL.Entities
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class gtin2article
    {
        public int id { get; set; }
        public int equipment_id { get; set; }
        public string gtin { get; set; }
        public string article { get; set; }
    
        public virtual equipment equipment { get; set; }
    }
}
