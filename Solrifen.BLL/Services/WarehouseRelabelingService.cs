/*
 * Provides the IService operations for warehouse_relabeling records and their
 * warehouse_relabeling2item children, mapping between WarehouseRelabelingDTO and the entities in
 * the unit of work's WarehouseRelabeling repository. The constructor defines the relabeling, item
 * and filter maps here and adds the shared batch and warehouse maps. The resulting mapper serves
 * every method. Writes end with Database.Save. Update first deletes the record's stored child rows
 * and then maps the DTO, with its items, onto the loaded entity.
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

    public class WarehouseRelabelingService : IService
    {
        public IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public WarehouseRelabelingService(IUnitOfWork uow)
        {
            Database = uow;
            MapperConfiguration mapConfig = new MapperConfiguration(cfg =>
            {
                // Toward the entity, batch_id is taken from batch.batch_id while the batch and sn
                // navigations are excluded, and relabeling2item fills warehouse_relabeling2item.
                // The reverse map renames the collection back. For example, a DTO with two
                // relabeling2item entries yields an entity with two warehouse_relabeling2item
                // children.
                cfg.CreateMap<WarehouseRelabelingDTO, warehouse_relabeling>()
                    .Ignore(x => x.batch)
                    .Ignore(x => x.sn)
                    .ForMember(d => d.batch_id, opt => opt.MapFrom(src => src.batch.batch_id))
                    .ForMember(d => d.warehouse_relabeling2item, opt => opt.MapFrom(src => src.relabeling2item))
                    .PreserveReferences()
                    .ReverseMap()
                        .ForMember(d => d.relabeling2item, opt => opt.MapFrom(src => src.warehouse_relabeling2item))
                        .PreserveReferences();

                // Members are matched by name between the DTO filter and the DAL filter.
                cfg.CreateMap<WarehouseRelabelingFilterDTO, WarehouseRelabelingFilter>();

                // The child's warehouse_relabeling back-reference is excluded, so mapping an item
                // never maps its parent again, and the validity check still passes.
                cfg.CreateMap<WarehouseRelabeling2itemDTO, warehouse_relabeling2item>()
                    .Ignore(x => x.warehouse_relabeling)
                    .PreserveReferences()
                    .ReverseMap()
                        .PreserveReferences();

                // The shared batch and warehouse maps are registered into the same configuration
                // so the check below covers them too.
                Logic.AutoMappingHelper.BatchCreateMap(cfg);
                Logic.AutoMappingHelper.WarehouseCreateMap(cfg);

            });
            mapConfig.AssertConfigurationIsValid();
            mapper = mapConfig.CreateMapper();
        }

        public long Count(IFilterDTO filter = null)
        {
            // A null filter reaches the repository as null. Otherwise it is mapped to
            // WarehouseRelabelingFilter first.
            if (filter == null)
                return Database.WarehouseRelabeling.Count(null);
            else
                return Database.WarehouseRelabeling.Count(mapper.Map<WarehouseRelabelingFilterDTO, WarehouseRelabelingFilter>(filter as WarehouseRelabelingFilterDTO));
        }

        public int? Create(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseRelabelingDTO;

            var item = mapper.Map<WarehouseRelabelingDTO, warehouse_relabeling>(dto);

            Database.WarehouseRelabeling.Create(item);
            Database.Save();
            // The id is read after Save, so it reflects any key assigned while saving. The mapped
            // child items are handed to Create together with the parent.
            return item.id;
        }

        public void Delete(IFilterDTO filter)
        {
            // Deleting by filter is not offered, and every call throws.
            throw new NotSupportedException();
        }

        public void Delete(int? id)
        {
            if (id == null)
                Util.log.Warn("id is NULL");
            else
            {
                // Only reached for a non-null id. A null id only logs a warning.
                Database.WarehouseRelabeling.Delete(id.Value);
                Database.Save();
            }
        }

        public void Dispose()
        {
            // Disposes the injected unit of work, which then cannot be used by this or any other
            // holder.
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter dalFilter = mapper.Map<WarehouseRelabelingFilterDTO, WarehouseRelabelingFilter>(filter as WarehouseRelabelingFilterDTO);
            IEnumerable<warehouse_relabeling> findResults = Database.WarehouseRelabeling.Find(dalFilter);
            return mapper.Map<IEnumerable<warehouse_relabeling>, List<WarehouseRelabelingDTO>>(findResults.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter dalFilter = mapper.Map<WarehouseRelabelingFilterDTO, WarehouseRelabelingFilter>(filter as WarehouseRelabelingFilterDTO);
            // The repository fills count. skip and pageSize pass through unchanged, and ToList
            // runs the query before mapping.
            List<warehouse_relabeling> findResults = Database.WarehouseRelabeling.Find(dalFilter, out  count, skip, pageSize).ToList();
            return mapper.Map<List<WarehouseRelabelingDTO>>(findResults);
        }

        public AbstractDTO Get(int? id)
        {
             // Returns null for a null id and for a missing record, each logged as a warning.
             AbstractDTO result = null;
            if (id == null)
                Util.log.Warn("id is NULL");
            else
            {
                warehouse_relabeling warehouse_relabeling = Database.WarehouseRelabeling.Get(id.Value);
                if (warehouse_relabeling == null)
                    Util.log.Warn("Record with id {0} not found", id.Value);
                else
                {
                    result=mapper.Map<warehouse_relabeling, WarehouseRelabelingDTO>(warehouse_relabeling);
                }
            }
            return result;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            List<warehouse_relabeling> allItem = Database.WarehouseRelabeling.GetAll().ToList();
            return mapper.Map<IEnumerable<warehouse_relabeling>, List<WarehouseRelabelingDTO>>(allItem);
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseRelabelingDTO;

            // The stored entity is loaded, so the update changes it in place. An unknown id is
            // logged, and nothing is saved.
            warehouse_relabeling warehouse_relabeling = Database.WarehouseRelabeling.Get(dto.id);
            if (warehouse_relabeling != null)
            {
                // Every stored child row is deleted by id before mapping, because the DTO's
                // relabeling2item list is mapped into warehouse_relabeling2item next. Without the
                // deletes, Save would keep the old rows beside the new ones. The ids are copied
                // into a list first, so the deletes run over a snapshot.
                warehouse_relabeling.warehouse_relabeling2item.Select(x=>x.id).ToList().ForEach(x=> Database.WarehouseRelabeling2item.Delete(x));

                // The DTO is mapped onto the loaded entity in place, so the batch and sn
                // navigations keep their loaded values.
                mapper.Map(dto, warehouse_relabeling);
                Database.WarehouseRelabeling.Update(warehouse_relabeling);
                Database.Save();
            }
            else
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);

        }
    }
}
