/*
 * Filters orders by GTIN and by name, both plain strings.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class OrderFilterDTO : IFilterDTO
    {

        public string gtin { get; set; }
        public string name { get; set; }

    }
}
