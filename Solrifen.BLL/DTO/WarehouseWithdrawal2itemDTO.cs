/*
 * Data carrier for one item line of a withdrawal: the withdrawal id, the item's id, type and
 * serial, and an optional batch.
 */
namespace Solrifen.BLL.DTO
{
    public class WarehouseWithdrawal2itemDTO : AbstractDTO
    {
        public int id { get; set; }

        public int withdrawal_id { get; set; }

        public int item_id { get; set; }

        public int item_type { get; set; }

        public string item_serial { get; set; }

        /// <summary>
        /// Nullable: an item line need not reference a batch.
        /// </summary>
        public int? batch_id { get; set; }

        public virtual BatchDTO batch { get; set; }
    }
}
