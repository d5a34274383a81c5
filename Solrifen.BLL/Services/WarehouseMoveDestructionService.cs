/*
 * Provides the IService operations for warehouse_move_destruction records, mapping between
 * WarehouseMoveDestructionDTO and the entities in the unit of work's WarehouseMoveDestruction
 * repository. All entity and filter maps come from the shared Logic.AutoMappingHelper
 * registrations, so this class holds none of its own. The mapper built in the constructor serves
 * every method. Writes end with Database.Save. Null ids and missing records only log warnings, and
 * Update also removes the record's stored child rows before applying the DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Log;
using Solrifen.Extensions;

namespace Solrifen.BLL.Services
{

    public class WarehouseMoveDestructionService : IService
    {
        public IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public WarehouseMoveDestructionService(IUnitOfWork uow)
        {
            Database = uow;
            // The helper maps are registered into a single configuration, and
            // AssertConfigurationIsValid makes construction fail at once if they leave any
            // destination member unmapped.
            MapperConfiguration mapConfig = new MapperConfiguration(cfg =>
            {
                Logic.AutoMappingHelper.MoveDestructionCreateMap(cfg);
                Logic.AutoMappingHelper.BatchCreateMap(cfg);
                Logic.AutoMappingHelper.WarehouseCreateMap(cfg);
                Logic.AutoMappingHelper.CounterpartyCreateMap(cfg);

            });
            mapConfig.AssertConfigurationIsValid();
            mapper = mapConfig.CreateMapper();
        }

        public long Count(IFilterDTO filter = null)
        {
            // A null filter reaches the repository as null. Otherwise the filter DTO is mapped to
            // the DAL filter type first.
            if (filter == null)
                return Database.WarehouseMoveDestruction.Count(null);
            else
                return Database.WarehouseMoveDestruction.Count(mapper.Map<WarehouseMoveDestructionFilterDTO, WarehouseMoveDestructionFilter>(filter as WarehouseMoveDestructionFilterDTO));
        }

        public int? Create(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseMoveDestructionDTO;

            var item = mapper.Map<WarehouseMoveDestructionDTO, warehouse_move_destruction>(dto);

            Database.WarehouseMoveDestruction.Create(item);
            Database.Save();
            // The id is read after Save, so it reflects any key assigned while saving.
            return item.id;
        }

        public void Delete(IFilterDTO filter)
        {
            // Deleting by filter is not offered, and every call throws.
            throw new NotSupportedException();
        }

        public void Delete(int? id)
        {
            // A null id only logs a warning, and neither Delete nor Save runs.
            if (id == null)
                Util.log.Warn("id is NULL");
            else
            {
                Database.WarehouseMoveDestruction.Delete(id.Value);
                Database.Save();
            }
        }

        public void Dispose()
        {
            // Disposes the injected unit of work, so neither this service nor another holder of it
            // can use it afterwards.
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter dalFilter = mapper.Map<WarehouseMoveDestructionFilterDTO, WarehouseMoveDestructionFilter>(filter as WarehouseMoveDestructionFilterDTO);
            IEnumerable<warehouse_move_destruction> findResults = Database.WarehouseMoveDestruction.Find(dalFilter);
            return mapper.Map<IEnumerable<warehouse_move_destruction>, List<WarehouseMoveDestructionDTO>>(findResults.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter dalFilter = mapper.Map<WarehouseMoveDestructionFilterDTO, WarehouseMoveDestructionFilter>(filter as WarehouseMoveDestructionFilterDTO);
            // count is filled by the repository call, and ToList runs the query before the results
            // are mapped.
            List<warehouse_move_destruction> findResults = Database.WarehouseMoveDestruction.Find(dalFilter, out  count, skip, pageSize).ToList();
            return mapper.Map<List<WarehouseMoveDestructionDTO>>(findResults);
        }

        public AbstractDTO Get(int? id)
        {
             // Returns null for a null id and for a missing record, logging each, so callers must
             // check the result.
             AbstractDTO result = null;
            if (id == null)
                Util.log.Warn("id is NULL");
            else
            {
                warehouse_move_destruction warehouse_move_destruction = Database.WarehouseMoveDestruction.Get(id.Value);
                if (warehouse_move_destruction == null)
                    Util.log.Warn("Record with id {0} not found", id.Value);
                else
                {
                    result=mapper.Map<warehouse_move_destruction, WarehouseMoveDestructionDTO>(warehouse_move_destruction);
                }
            }
            return result;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            List<warehouse_move_destruction> allItem = Database.WarehouseMoveDestruction.GetAll().ToList();
            return mapper.Map<IEnumerable<warehouse_move_destruction>, List<WarehouseMoveDestructionDTO>>(allItem);
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseMoveDestructionDTO;

            // Update changes the stored entity in place and does not create a new one. An unknown
            // id is logged, and nothing is saved.
            warehouse_move_destruction warehouse_move_destruction = Database.WarehouseMoveDestruction.Get(dto.id);
            if (warehouse_move_destruction != null)
            {
                // Each stored warehouse_move_destruction2item row is deleted by id before the DTO
                // is mapped on, so Save does not keep the old rows beside the mapped data. The ids
                // are copied into a list first, so the deletes run over a snapshot instead of the
                // live collection.
                warehouse_move_destruction.warehouse_move_destruction2item.Select(x => x.id).ToList().ForEach(x=> Database.WarehouseMoveDestruction2item.Delete(x));

                // The DTO is mapped onto the loaded entity instead of into a new one, so the
                // deletes above and this mapping are saved together by the single Save.
                mapper.Map(dto, warehouse_move_destruction);
                Database.WarehouseMoveDestruction.Update(warehouse_move_destruction);
                Database.Save();
            }
            else
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);

        }
    }
}
