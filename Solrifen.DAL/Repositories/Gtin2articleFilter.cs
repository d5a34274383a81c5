/*
 * Carries an equipment id or a gtin to narrow gtin2article lookups.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class Gtin2articleFilter : IFilter
    {

        public int? equipment_id { get; set; }
        public string gtin { get; set; }
    }
}
