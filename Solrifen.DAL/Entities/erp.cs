/*
 * Entity for an ERP connection: url, login data, a type byte and a display name, with no
 * relations.
 */
namespace Solrifen.DAL.Entities
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class erp
    {
        public int erp_id { get; set; }
        public string url { get; set; }
        public string login { get; set; }
        public string password { get; set; }
        /// <summary>
        /// A byte type, limited to values 0 to 255.
        /// </summary>
        public byte erp_type { get; set; }
        public string erp_name { get; set; }
    }
}
