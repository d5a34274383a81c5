/*
 * Link row joining an fns_group to an fns_user. Both ids are nullable, so either side may be
 * missing.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class fns_group2user
    {
        public int id { get; set; }
        public Nullable<int> group_id { get; set; }
        public Nullable<int> user_id { get; set; }
    
        public virtual fns_group fns_group { get; set; }
        public virtual fns_user fns_user { get; set; }
    }
}
