namespace Solrifen.DAL.Entities
{
    /// <summary>
    /// Records one package by id, type and serial within a required batch. Its warehouse is reached
    /// only through the navigation property.
    /// </summary>
    public class warehouse_unpack
    {
        public int id { get; set; }
        public int package_id { get; set; }
        public int package_type { get; set; }
        public string package_serial { get; set; }
        public int batch_id { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse warehouse { get; set; }
    }
}
