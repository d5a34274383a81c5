/*
 * Holds one package identified by type, id and serial, along with its batch and child type. Its
 * warehouse_repack2package rows list the packages involved, each with a nullable operation code.
 */
namespace Solrifen.DAL.Entities
{
    using System.Collections.Generic;
    
    public class warehouse_repack
    {
        public warehouse_repack()
        {
            this.warehouse_repack2package = new HashSet<warehouse_repack2package>();
        }
    
        public int id { get; set; }
        /// <summary>
        /// Unlike in warehouse_pack, these ids and types are plain int, so a new instance holds 0
        /// until they are set, never null.
        /// </summary>
        public int package_type { get; set; }
        public int package_id { get; set; }
        public int batch_id { get; set; }
        public int child_type { get; set; }
        public string package_serial { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse warehouse { get; set; }
        public virtual ICollection<warehouse_repack2package> warehouse_repack2package { get; set; }
    }
}
