/*
 * One returned item: its return id, type code, item id and serial, plus an optional batch id and
 * the batch object.
 */
namespace Solrifen.BLL.DTO
{
    public class WarehouseReturn2itemDTO: AbstractDTO
    {
        public int id { get; set; }
        public int return_id { get; set; }
        public int item_type { get; set; }
        public int item_id { get; set; }
        public string item_serial { get; set; }
        public int? batch_id { get; set; }
        public virtual BatchDTO batch { get; set; }
    }
}
