/*
 * Holds one pairing of a gtin string with an article string, tied to an equipment record by
 * equipment_id.
 */
namespace Solrifen.BLL.DTO
{
    public class Gtin2articleDTO : AbstractDTO
    {
        public int id { get; set; }

        public int equipment_id { get; set; }

        public string gtin { get; set; }

        public string article { get; set; }
    }
}
