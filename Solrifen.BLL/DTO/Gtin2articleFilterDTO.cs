/*
 * Filter criteria by equipment and gtin. equipment_id is nullable, so it can be left unset.
 */
namespace Solrifen.BLL.DTO
{
    public class Gtin2articleFilterDTO : Interfaces.IFilterDTO
    {
        public int? equipment_id { get; set; }

        public string gtin { get; set; }
    }
}
