/*
 * Entity for an fns_group. It holds a name, an external group_id, a status, an error text, an
 * owner id and a date. It also links a user, its rights rows and its member link rows.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class fns_group
    {
        /// <summary>
        /// Both link collections start empty, so rights and members can be added to a new group
        /// before saving.
        /// </summary>
        public fns_group()
        {
            this.fns_group2right = new HashSet<fns_group2right>();
            this.fns_group2user = new HashSet<fns_group2user>();
        }
    
        public int id { get; set; }
        public string group_name { get; set; }
        /// <summary>
        /// group_id is a string kept beside the int id, so the two must not be confused in lookups.
        /// </summary>
        public string group_id { get; set; }
        public Nullable<int> status { get; set; }
        public string fns_error { get; set; }
        public Nullable<int> owner_id { get; set; }
        public Nullable<System.DateTime> date { get; set; }
    
        public virtual user user { get; set; }
        public virtual ICollection<fns_group2right> fns_group2right { get; set; }
        public virtual ICollection<fns_group2user> fns_group2user { get; set; }
    }
}
