/*
 * One item of a move-to-destruction document, identified by type code, id and serial, with a
 * decision text, a destruction type, and an optional batch id alongside the batch object.
 */
namespace Solrifen.BLL.DTO
{
    public class WarehouseMoveDestruction2itemDTO: AbstractDTO
    {
        public int id { get; set; }
        public int move_destruction_id { get; set; }
        public int item_type { get; set; }
        public int item_id { get; set; }
        public string item_serial { get; set; }
        public string decision { get; set; }
        public int destruction_type { get; set; }
        public int? batch_id { get; set; }
        public virtual BatchDTO batch { get; set; }
    }
}
