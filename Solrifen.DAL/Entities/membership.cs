/*
 * Entity holding a creation date and a password for one user.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class membership
    {
        /// <summary>
        /// membership has no id field of its own. user_id ties it to user, and user.membership
        /// points back, so each side reaches the other by reference.
        /// </summary>
        public int user_id { get; set; }
        public Nullable<System.DateTime> create_date { get; set; }
        public string password { get; set; }
    
        public virtual user user { get; set; }
    }
}
