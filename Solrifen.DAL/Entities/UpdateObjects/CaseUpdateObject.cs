/*
 * Carries nullable values for status, parent_id and five warehouse document ids. As an
 * IUpdateObject, it is the kind of argument that IRepository.Update(IFilter, IUpdateObject)
 * accepts, and any of its properties can be left null.
 */
namespace Solrifen.DAL.Entities.UpdateObjects
{
    using Solrifen.DAL.Interfaces;

    public class CaseUpdateObject : IUpdateObject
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
