/*
 * Entity for an application user: a login, names, an email, an active flag, a required role and a
 * position. It also holds one optional membership and the batch, warehouse, fns_document,
 * fns_group, fns_user and production rows linked to the user.
 */
namespace Solrifen.DAL.Entities
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class user
    {
        /// <summary>
        /// All six collection properties are set here. Any new collection left out would start as
        /// null and throw on Add.
        /// </summary>
        public user()
        {
            this.batch = new HashSet<batch>();
            this.warehouse = new HashSet<warehouse>();
            this.fns_document = new HashSet<fns_document>();
            this.fns_group = new HashSet<fns_group>();
            this.fns_user = new HashSet<fns_user>();
            this.production = new HashSet<production>();
        }
    
        public int user_id { get; set; }
        public string login { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string middle_name { get; set; }
        public string email { get; set; }
        /// <summary>
        /// active is a plain bool, unlike the nullable active flags in equipment and fns_user, so
        /// it is never null.
        /// </summary>
        public bool active { get; set; }
        /// <summary>
        /// role_id is non-nullable, so every saved user must point to a role. On a new object it
        /// defaults to 0.
        /// </summary>
        public int role_id { get; set; }
        public string position { get; set; }
    
        public virtual ICollection<batch> batch { get; set; }
        /// <summary>
        /// membership is a single reference and may be null when no membership row exists.
        /// </summary>
        public virtual membership membership { get; set; }
        public virtual role role { get; set; }
        public virtual ICollection<warehouse> warehouse { get; set; }
        public virtual ICollection<fns_document> fns_document { get; set; }
        public virtual ICollection<fns_group> fns_group { get; set; }
        public virtual ICollection<fns_user> fns_user { get; set; }
        public virtual ICollection<production> production { get; set; }
    }
}
