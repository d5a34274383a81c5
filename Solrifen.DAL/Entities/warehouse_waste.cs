namespace Solrifen.DAL.Entities
{
    /// <summary>
    /// Holds one package row with its serial and type, a required batch, an int package_status, and
    /// its warehouse reached through the navigation property.
    /// </summary>
    public class warehouse_waste
    {
        public int id { get; set; }
        public string package_serial { get; set; }
        public int package_type { get; set; }
        public int batch_id { get; set; }
        public int package_status { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual warehouse warehouse { get; set; }
    }
}
