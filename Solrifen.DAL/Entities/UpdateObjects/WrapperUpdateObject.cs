/*
 * Holds nullable update values whose names all match properties of the wrapper entity. Wrapper's
 * status is a plain byte, but here it is byte?, so an update passed to IRepository.Update(IFilter,
 * IUpdateObject) can leave it unset.
 */
namespace Solrifen.DAL.Entities.UpdateObjects
{
    using Solrifen.DAL.Interfaces;
    
    public class WrapperUpdateObject : IUpdateObject
    {
        public byte? status { get; set; }
        public int? parent_id { get; set; }
        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
    }
}
