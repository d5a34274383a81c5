/*
 * Entity for a piece of equipment: a type byte, a name, network address fields, login data and an
 * active flag. It also holds the gtin2article mappings and the production rows that use it.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class equipment
    {
        /// <summary>
        /// Both collections start empty, so a new equipment can be given mappings or productions
        /// before it is saved.
        /// </summary>
        public equipment()
        {
            this.gtin2article = new HashSet<gtin2article>();
            this.production = new HashSet<production>();
        }
    
        public int equipment_id { get; set; }
        public byte equipment_type { get; set; }
        public string equipment_name { get; set; }
        public string ip { get; set; }
        /// <summary>
        /// port is nullable, so an ip can be stored without a port.
        /// </summary>
        public Nullable<int> port { get; set; }
        public string login { get; set; }
        public string password { get; set; }
        /// <summary>
        /// active is nullable bool, so null is a third state distinct from false. Code that tests
        /// it must decide how to treat null.
        /// </summary>
        public Nullable<bool> active { get; set; }
    
        public virtual ICollection<gtin2article> gtin2article { get; set; }
        public virtual ICollection<production> production { get; set; }
    }
}
