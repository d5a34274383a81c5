/*
 * Runs one create, get, find, update and delete round for each warehouse operation type against
 * the shared database. Each case makes a batch and a warehouse row of that type, and Make returns
 * a service factory, an operation DTO whose id is that row's id, and an empty filter. Items counts
 * the rows in a DTO's list properties by reflection, leaving out string since a string is itself
 * IEnumerable; for the shipment DTO that is 1 batch row plus 2 item rows, 3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Services;
using Solrifen.DAL.Interfaces;
using Xunit;
using Op = Solrifen.BLL.Logic.WarehouseOperationsType.eType;

namespace Data.Tests
{
    public class WarehouseTests : DbTest
    {
        // Rows of an operation's item lists (2item, 2batch, 2package).
        private static int Items(AbstractDTO d) => d.GetType().GetProperties()
            .Where(p => p.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(p.PropertyType))
            .Sum(p => ((IEnumerable)p.GetValue(d)).Cast<object>().Count());

        /// <summary>
        /// Each item row carries the operation's id as its parent key, the same id the DTO itself
        /// takes.
        /// </summary>
        private static (Func<IUnitOfWork, IService>, AbstractDTO, IFilterDTO) Make(Op op, int id, int b)
        {
            switch (op)
            {
                case Op.Shipment:
                    return (u => new WarehouseShipmentService(u), new WarehouseShipmentDTO { id = id, doc_number = "sh-1", customer_name = "cp",
                        shipment2batch = new List<WarehouseShipment2batchDTO> { new WarehouseShipment2batchDTO { shipment_id = id, batch_id = b, amount = 2 } },
                        shipment2item = new List<WarehouseShipment2itemDTO> { new WarehouseShipment2itemDTO { shipment_id = id, item_id = 1, item_type = 0 }, new WarehouseShipment2itemDTO { shipment_id = id, item_id = 2, item_type = 0 } } },
                        new WarehouseShipmentFilterDTO());
                case Op.Withdrawal:
                    return (u => new WarehouseWithdrawalService(u), new WarehouseWithdrawalDTO { id = id, doc_number = "wd-1",
                        withdrawal2item = new List<WarehouseWithdrawal2itemDTO> { new WarehouseWithdrawal2itemDTO { withdrawal_id = id, item_id = 1, item_serial = "x1", batch_id = b } } }, new WarehouseWithdrawalFilterDTO());
                case Op.MoveDestruction:
                    return (u => new WarehouseMoveDestructionService(u), new WarehouseMoveDestructionDTO { id = id, doc_number = "md-1", doc_date = DateTime.Today, act_date = DateTime.Today,
                        items = new List<WarehouseMoveDestruction2itemDTO> { new WarehouseMoveDestruction2itemDTO { move_destruction_id = id, item_id = 1, item_serial = "x1", batch_id = b } } }, new WarehouseMoveDestructionFilterDTO());
                case Op.Destruction:
                    // A destruction refers to a move to destruction, so one is made first, under
                    // its own warehouse row of that type, and the DTO points to it by id.
                    var md = Row(Op.MoveDestruction);
                    using (var s = new WarehouseMoveDestructionService(Uow()))
                        s.Create(new WarehouseMoveDestructionDTO { id = md, doc_date = DateTime.Today, act_date = DateTime.Today });
                    return (u => new WarehouseDestructionService(u), new WarehouseDestructionDTO { id = id, doc_number = "ds-1", doc_date = DateTime.Today, move_destruction = new WarehouseMoveDestructionDTO { id = md } }, new WarehouseDestructionFilterDTO());
                case Op.RefusalReciever:
                    return (u => new WarehouseReturnService(u), new WarehouseReturnDTO { id = id, reason = "damaged",
                        items = new List<WarehouseReturn2itemDTO> { new WarehouseReturn2itemDTO { return_id = id, item_id = 1, item_serial = "x1", batch_id = b } } }, new WarehouseReturnFilterDTO());
                case Op.Relabeling:
                    return (u => new WarehouseRelabelingService(u), new WarehouseRelabelingDTO { id = id, batch = new BatchDTO { batch_id = b },
                        relabeling2item = new List<WarehouseRelabeling2itemDTO> { new WarehouseRelabeling2itemDTO { relabeling_id = id, old_serial = "o1", new_serial = "n1" } } }, new WarehouseRelabelingFilterDTO());
                case Op.Repack:
                    return (u => new WarehouseRepackService(u), new WarehouseRepackDTO { id = id, batch_id = b, package_serial = "rp-1",
                        repack2package = new List<WarehouseRepack2packageDTO> { new WarehouseRepack2packageDTO { repack_id = id, package_id = 1, package_serial = "c1", operation = 1 } } }, new WarehouseRepackFilterDTO());
                case Op.Pack:
                    return (u => new WarehousePackService(u), new WarehousePackDTO { id = id, batch_id = b, package_serial = "pk-1" }, new WarehousePackFilterDTO());
                case Op.Unpack:
                    return (u => new WarehouseUnpackService(u), new WarehouseUnpackDTO { id = id, batch_id = b, package_serial = "up-1" }, new WarehouseUnpackFilterDTO());
                case Op.Samples:
                    return (u => new WarehouseSamplesService(u), new WarehouseSamplesDTO { id = id, batch_id = b, amount = 2, doc_number = "sm-1" }, new WarehouseSamplesFilterDTO());
                // Reached by Op.Waste, the only type in the theory not matched above.
                default:
                    return (u => new WarehouseWasteService(u), new WarehouseWasteDTO { id = id, batch_id = b, package_serial = "ww-1" }, new WasteFilterDTO());
            }
        }

        /// <summary>
        /// Creates the warehouse row whose key an operation row of the same type shares; .Value
        /// throws if Create gives null.
        /// </summary>
        private static int Row(Op op)
        {
            using (var s = new WarehouseService(Uow()))
                return s.Create(new WarehouseDTO { type = (int)op, date = DateTime.Now, user_id = UserId }).Value;
        }

        // An operation row shares the key of its warehouse row and carries its item rows.
        [Theory]
        [InlineData(Op.Shipment), InlineData(Op.Withdrawal), InlineData(Op.MoveDestruction), InlineData(Op.Destruction), InlineData(Op.RefusalReciever), InlineData(Op.Relabeling)]
        [InlineData(Op.Repack), InlineData(Op.Pack), InlineData(Op.Unpack), InlineData(Op.Samples), InlineData(Op.Waste)]
        public void Operation(Op op)
        {
            // The serial includes the type name so each case makes its own batch.
            var b = NewBatch("W-" + op);
            var id = Row(op);
            var (svc, dto, filter) = Make(op, id, b);
            using (var s = svc(Uow()))
                Assert.Equal(id, s.Create(dto));
            using (var s = svc(Uow()))
            {
                Assert.Equal(Items(dto), Items(s.Get(id)));
                // IService returns untyped results, so id is read by reflection.
                Assert.Contains(s.Find(filter), x => (int)x.GetType().GetProperty("id").GetValue(x) == id);
            }
            using (var s = svc(Uow()))
                s.Update(dto);
            using (var s = svc(Uow()))
            {
                Assert.Equal(Items(dto), Items(s.Get(id)));
                s.Delete(id);
            }
            using (var s = svc(Uow()))
                Assert.Null(s.Get(id));
        }
    }
}
