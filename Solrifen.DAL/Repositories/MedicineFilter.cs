/*
 * Holds optional gtin and name criteria for an IFilter query.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class MedicineFilter : IFilter
    {
        public string gtin { get; set; }
        public string name { get; set; }

    }
}
