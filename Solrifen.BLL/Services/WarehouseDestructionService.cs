/*
 * Provides create, read, update, delete, count and search over warehouse_destruction records
 * through the IService contract, converting between WarehouseDestructionDTO objects and the
 * entities in the unit of work's WarehouseDestruction repository. The constructor builds one
 * AutoMapper configuration per instance, joining this file's destruction and filter maps with
 * shared maps from Logic.AutoMappingHelper, and every method goes through the mapper it creates.
 * Each write is followed by Database.Save. A null id or a missing record is logged as a warning
 * rather than thrown.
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

    public class WarehouseDestructionService : IService
    {
        /// <summary>
        /// Source of the repositories and of Save; Dispose disposes it, so it must not be used
        /// after the service is disposed.
        /// </summary>
        public IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public WarehouseDestructionService(IUnitOfWork uow)
        {
            Database = uow;
            // AssertConfigurationIsValid below throws if any destination member is left unmapped,
            // so every navigation property the map does not fill is excluded by name.
            MapperConfiguration mapConfig = new MapperConfiguration(cfg =>
            {
                Logic.AutoMappingHelper.MoveDestructionCreateMap(cfg);

                // Toward the entity, only the foreign key warehouse_move_destruction_id is set,
                // from move_destruction.id. The reverse map rebuilds move_destruction from the
                // loaded navigation. PreserveReferences reuses objects already mapped, so cyclic
                // graphs do not recurse without end.
                cfg.CreateMap<WarehouseDestructionDTO, warehouse_destruction>()
                    .Ignore(x => x.sn)
                    .Ignore(x => x.@case)
                    .Ignore(x => x.wrapper)
                    .Ignore(x => x.pallet)
                    .Ignore(x => x.warehouse_move_destruction)
                    .ForMember(d => d.warehouse_move_destruction_id, opt => opt.MapFrom(src => src.move_destruction.id))
                    .PreserveReferences()
                    .ReverseMap()
                        .ForMember(d => d.move_destruction, opt => opt.MapFrom(src => src.warehouse_move_destruction))
                        .PreserveReferences()
                        ;


                cfg.CreateMap<WarehouseDestructionFilterDTO, WarehouseDestructionFilter>();
                Logic.AutoMappingHelper.BatchCreateMap(cfg);
                Logic.AutoMappingHelper.WarehouseCreateMap(cfg);
                Logic.AutoMappingHelper.CounterpartyCreateMap(cfg);
            });
            mapConfig.AssertConfigurationIsValid();
            mapper = mapConfig.CreateMapper();
        }

        public long Count(IFilterDTO filter = null)
        {
            // A null filter reaches the repository as null and is not sent through the mapper.
            if (filter == null)
                return Database.WarehouseDestruction.Count(null);
            else
                return Database.WarehouseDestruction.Count(mapper.Map<WarehouseDestructionFilterDTO, WarehouseDestructionFilter>(filter as WarehouseDestructionFilterDTO));
        }

        public int? Create(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseDestructionDTO;

            var item = mapper.Map<WarehouseDestructionDTO, warehouse_destruction>(dto);

            Database.WarehouseDestruction.Create(item);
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
            // A null id only logs a warning, and nothing is deleted or saved.
            if (id == null)
                Util.log.Warn("id is NULL");
            else
            {
                Database.WarehouseDestruction.Delete(id.Value);
                Database.Save();
            }
        }

        public void Dispose()
        {
            // Disposes the injected unit of work itself, which also affects any other holder of
            // the same instance.
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter dalFilter = mapper.Map<WarehouseDestructionFilterDTO, WarehouseDestructionFilter>(filter as WarehouseDestructionFilterDTO);
            IEnumerable<warehouse_destruction> findResults = Database.WarehouseDestruction.Find(dalFilter);
            return mapper.Map<IEnumerable<warehouse_destruction>, List<WarehouseDestructionDTO>>(findResults.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter dalFilter = mapper.Map<WarehouseDestructionFilterDTO, WarehouseDestructionFilter>(filter as WarehouseDestructionFilterDTO);
            // The repository fills count. skip and pageSize are passed on unchanged, and ToList
            // runs the query before mapping.
            List<warehouse_destruction> findResults = Database.WarehouseDestruction.Find(dalFilter, out  count, skip, pageSize).ToList();
            return mapper.Map<List<WarehouseDestructionDTO>>(findResults);
        }

        public AbstractDTO Get(int? id)
        {
             // Returns null both for a null id and for a missing record, each logged as a warning,
             // so callers must check the result.
             AbstractDTO result = null;
            if (id == null)
                Util.log.Warn("id is NULL");
            else
            {
                warehouse_destruction warehouse_destruction = Database.WarehouseDestruction.Get(id.Value);
                if (warehouse_destruction == null)
                    Util.log.Warn("Record with id {0} not found", id.Value);
                else
                {
                    result=mapper.Map<warehouse_destruction, WarehouseDestructionDTO>(warehouse_destruction);
                }
            }
            return result;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            List<warehouse_destruction> allItem = Database.WarehouseDestruction.GetAll().ToList();
            return mapper.Map<IEnumerable<warehouse_destruction>, List<WarehouseDestructionDTO>>(allItem);
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseDestructionDTO;

            // The stored entity is loaded and the DTO is mapped onto it in place, so members
            // excluded from the map keep their loaded values. A missing record is logged, and
            // nothing is saved.
            warehouse_destruction warehouse_destruction = Database.WarehouseDestruction.Get(dto.id);
            if (warehouse_destruction != null)
            {
                mapper.Map(dto, warehouse_destruction);
                Database.WarehouseDestruction.Update(warehouse_destruction);
                Database.Save();
            }
            else
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);

        }
    }
}
