/*
 * Has the same shape as CaseUpdateObject but without parent_id: a nullable status and five
 * warehouse document ids, passed as an IUpdateObject to IRepository.Update(IFilter,
 * IUpdateObject), with any property left null.
 */
namespace Solrifen.DAL.Entities.UpdateObjects
{
    using Solrifen.DAL.Interfaces;
    
    public class PalletUpdateObject : IUpdateObject
    {
        public byte? status { get; set; }
        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
    }
}
