using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Filter for pack records, and through its subclasses for unpack and repack records. By
    /// default it is sorted by id, ascending, and uses substring serial matching.
    /// </summary>
    public class WarehousePackFilter : IFilter
    {
        public WarehousePackFilter()
        {
            sort_by_date = false;
            direction_asc = true;
            serial_strict = false;
        }

        public string date { get; set; }
        public string serial { get; set; }
        public bool sort_by_date { get; set; }
        public bool direction_asc { get; set; }
        /// <summary>
        /// When true, the serial must match exactly; otherwise any package serial containing it
        /// matches.
        /// </summary>
        public bool serial_strict { get; set; }
        public int? package_id { get; set; }
        public int? package_type { get; set; }
    }

    public class WarehouseUnpackFilter : WarehousePackFilter
    {
    }

    public class WarehouseRepackFilter : WarehousePackFilter
    {
    }
}
