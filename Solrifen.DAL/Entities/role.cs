/*
 * Entity for a role: an id, a name and the users that hold it.
 */
namespace Solrifen.DAL.Entities
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class role
    {
        /// <summary>
        /// The user set starts empty, so users can be added to a new role before saving.
        /// </summary>
        public role()
        {
            this.user = new HashSet<user>();
        }
    
        public int role_id { get; set; }
        public string role_name { get; set; }
    
        public virtual ICollection<user> user { get; set; }
    }
}
