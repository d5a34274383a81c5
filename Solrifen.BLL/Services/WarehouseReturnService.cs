/*
 * Manages warehouse returns together with their item lines for the business layer, mapping between
 * DTOs and entities over the unit of work's repositories. The constructor builds two-way maps for
 * returns and their items, linking the DTO's items collection to the entity's
 * warehouse_return2item collection. It also registers batch, warehouse and counterparty maps. Each
 * write saves straight after its repository change. Updating a return first deletes all of its
 * stored item rows and then maps the DTO, items included, onto the loaded entity, so the DTO's
 * item list replaces the stored one. Disposing the service disposes the unit of work.
 */
namespace Solrifen.BLL.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AutoMapper;
    using BLL.Logic;
    using Common.Enums;
    using DAL.Entities;
    using DAL.Interfaces;
    using DAL.Repositories;
    using DTO;
    using Extensions;
    using Interfaces;
    using Log;

    public class WarehouseReturnService : IService
    {
        private IMapper mapper;

        public IUnitOfWork Database { get; set; }

        public WarehouseReturnService(IUnitOfWork uow)
        {
            Database = uow;

            var config = new MapperConfiguration(
                cfg =>
                    {
                        // items and warehouse_return2item are mapped to each other in both
                        // directions, because ForMember is set before and after ReverseMap;
                        // PreserveReferences makes AutoMapper reuse objects it has already mapped,
                        // so a return and its items pointing at each other do not recurse.
                        cfg.CreateMap<WarehouseReturnDTO, warehouse_return>()
                           .Ignore(x => x.sn)
                           .Ignore(x => x.@case)
                           .Ignore(x => x.@wrapper)
                           .Ignore(x => x.@pallet)
                           .ForMember(d => d.warehouse_return2item, opt => opt.MapFrom(src => src.items))
                           .PreserveReferences()
                           .ReverseMap()
                           .ForMember(d => d.items, opt => opt.MapFrom(src => src.warehouse_return2item))
                           .PreserveReferences();

                        cfg.CreateMap<WarehouseReturnFilterDTO, WarehouseReturnFilter>();

                        // Item lines need their own two-way map because the return map converts
                        // the items collections element by element.
                        cfg.CreateMap<WarehouseReturn2itemDTO, warehouse_return2item>()
                           .Ignore(x => x.warehouse_return)
                           .PreserveReferences()
                           .ReverseMap()
                           .PreserveReferences();

                        AutoMappingHelper.BatchCreateMap(cfg);
                        AutoMappingHelper.WarehouseCreateMap(cfg);
                        AutoMappingHelper.CounterpartyCreateMap(cfg);
                    });

            // Validation runs in the constructor, so an incomplete map fails when the service is
            // created.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public long Count(IFilterDTO filter = null)
        {
            // A null filter counts all returns without mapping.
            if (filter == null)
                return Database.WarehouseReturn.Count(null);

            return Database.WarehouseReturn.Count(
                mapper.Map<WarehouseReturnFilterDTO, WarehouseReturnFilter>(
                    filter as WarehouseReturnFilterDTO));
        }

        public int? Create(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseReturnDTO;
            var entity = mapper.Map<WarehouseReturnDTO, warehouse_return>(dto);
            Database.WarehouseReturn.Create(entity);
            Database.Save();
            return entity.id;
        }

        public void Delete(IFilterDTO filter)
        {
            // Deleting by filter is not supported; callers delete by id.
            throw new NotSupportedException();
        }

        public void Delete(int? id)
        {
            // A null id only logs a warning; nothing is deleted or saved.
            if (id != null)
            {
                Database.WarehouseReturn.Delete(id.Value);
                Database.Save();
            }
            else
                Util.log.Warn("id is NULL");
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var filterBll = mapper.Map<WarehouseReturnFilterDTO, WarehouseReturnFilter>(
                filter as WarehouseReturnFilterDTO);

            var list = Database.WarehouseReturn.Find(filterBll);
            // ToList runs the query before mapping, so the mapped list is fully materialised.
            var res = mapper.Map<IEnumerable<warehouse_return>, List<WarehouseReturnDTO>>(list.ToList());
            return res;
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var filterBll = mapper.Map<WarehouseReturnFilterDTO, WarehouseReturnFilter>(
                filter as WarehouseReturnFilterDTO);

            // The repository fills count and applies skip and pageSize; the destination-only Map
            // overload takes the source type from the runtime list.
            var list = Database.WarehouseReturn.Find(filterBll, out count, skip, pageSize).ToList();
            return mapper.Map<List<WarehouseReturnDTO>>(list);
        }

        public AbstractDTO Get(int? id)
        {
            AbstractDTO aDto = null;
            if (id != null)
            {
                var record = Database.WarehouseReturn.Get(id.Value);

                // A missing return gives a null result and a logged warning.
                if (record != null)
                {
                    aDto = mapper.Map<warehouse_return, WarehouseReturnDTO>(record);
                }
                else
                {
                    Util.log.Warn("Record with id {0} not found", id.Value);
                }
            }
            else
                Util.log.Warn("id is NULL");

            return aDto;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            var list = Database.WarehouseReturn.GetAll().ToList();
            var res = mapper.Map<IEnumerable<warehouse_return>, List<WarehouseReturnDTO>>(list);
            return res;
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseReturnDTO;

            var updatedEntity = Database.WarehouseReturn.Get(dto.id);
            if (updatedEntity != null)
            {
                // remove existing items
                updatedEntity.warehouse_return2item.Select(x => x.id).ToList().ForEach(x => Database.WarehouseReturn2item.Delete(x));

                // Mapping after the deletions makes the DTO's items the return's whole item list,
                // and the single Save below commits the deletions together with the new state.
                mapper.Map(dto, updatedEntity);
                Database.WarehouseReturn.Update(updatedEntity);
                Database.Save();
            }
            else
            {
                // An unknown id only logs a warning; no items are deleted and nothing is saved.
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);
            }
        }
    }
}
