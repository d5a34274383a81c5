/*
 * Holds one package identified by type, id and serial, the type of its children and an optional
 * batch. Its warehouse is reached only through the navigation property, since no warehouse id
 * field is declared.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    
    public class warehouse_pack
    {
        public int id { get; set; }
        public Nullable<int> package_type { get; set; }
        public Nullable<int> package_id { get; set; }
        public Nullable<int> batch_id { get; set; }
        public Nullable<int> child_type { get; set; }
        public string package_serial { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse warehouse { get; set; }
    }
}
