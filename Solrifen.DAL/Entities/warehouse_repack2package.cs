/*
 * Represents one package entry of a warehouse_repack: package id and serial, a nullable operation
 * code, and repack_id alongside the warehouse_repack navigation property.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    
    public class warehouse_repack2package
    {
        public int id { get; set; }
        public Nullable<int> repack_id { get; set; }
        public Nullable<int> package_id { get; set; }
        public string package_serial { get; set; }
        public Nullable<int> operation { get; set; }
    
        public virtual warehouse_repack warehouse_repack { get; set; }
    }
}
