/*
 * Link row that holds one right string and a description for an optional fns_group.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class fns_group2right
    {
        public int id { get; set; }
        public Nullable<int> group_id { get; set; }
        public string right { get; set; }
        public string description { get; set; }
    
        public virtual fns_group fns_group { get; set; }
    }
}
