/*
 * Pairs an old serial with its new serial under an optional relabeling document id.
 */
namespace Solrifen.BLL.DTO
{
    public class WarehouseRelabeling2itemDTO: AbstractDTO
    {
        public int id { get; set; }
        public int? relabeling_id { get; set; }
        public string old_serial { get; set; }
        public string new_serial { get; set; }
    }
}
