/*
 * Provides create, read, update, delete, count and filtered search over repack-to-package records
 * for the business layer. It translates between DTOs and data-layer entities with a mapper built
 * once per service instance. Every call goes through the repository exposed by the unit of work,
 * and each write calls Save straight after the repository change, so each write is committed on
 * its own. Filter DTOs are mapped to the data-layer filter type before querying, and entity lists
 * are turned into lists before being mapped back to DTOs. Disposing the service disposes the
 * shared unit of work.
 */
namespace Solrifen.BLL.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AutoMapper;
    using BLL.Logic;
    using DTO;
    using Common.Enums;
    using DAL.Entities;
    using Log;
    using Interfaces;
    using DAL.Interfaces;
    using DAL.Repositories;
    using Extensions;

    public class WarehouseRepack2packageService : IService
    {
        private IMapper mapper;

        public IUnitOfWork Database { get; set; }

        public WarehouseRepack2packageService(IUnitOfWork uow)
        {
            Database = uow;
            // The mapping configuration is built per instance; besides the filter map, the helper
            // calls register the repack and warehouse maps.
            var config = new MapperConfiguration(cfg =>
             {
                 cfg.CreateMap<WarehouseRepack2packageFilterDTO, WarehouseRepack2packageFilter>();
                 AutoMappingHelper.RepackCreateMap(cfg);
                 AutoMappingHelper.WarehouseCreateMap(cfg);
             });
            // Validation runs in the constructor, so a map with an unmapped destination member
            // throws when the service is created rather than on the first query.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public long Count(IFilterDTO filter = null)
        {
            // A null filter skips mapping and passes null to the repository to count all records.
            if (filter == null)
                return Database.WarehouseRepack2package.Count(null);

            // The as-cast yields null for a filter of any other DTO type.
            return Database.WarehouseRepack2package.Count(mapper.Map<WarehouseRepack2packageFilterDTO, WarehouseRepack2packageFilter>(filter as WarehouseRepack2packageFilterDTO));
        }

        public int? Create(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseRepack2packageDTO;
            var entity = mapper.Map<WarehouseRepack2packageDTO, warehouse_repack2package>(dto);
            Database.WarehouseRepack2package.Create(entity);
            Database.Save();
            // The id is read only after Save, so a key assigned during the save is what the caller
            // gets back.
            return entity.id;
        }

        public void Delete(IFilterDTO filter)
        {
            // Bulk deletion by filter is not supported; callers delete by id instead.
            throw new NotSupportedException();
        }

        public void Delete(int? id)
        {
            // A null id only logs a warning; nothing is deleted or saved.
            if (id != null)
            {
                Database.WarehouseRepack2package.Delete(id.Value);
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
            var filterBll = mapper.Map<WarehouseRepack2packageFilterDTO, WarehouseRepack2packageFilter>(filter as WarehouseRepack2packageFilterDTO);

            var list = Database.WarehouseRepack2package.Find(filterBll);
            // ToList runs the query before mapping, so the returned list is already materialised.
            var res = mapper.Map<IEnumerable<warehouse_repack2package>, List<WarehouseRepack2packageDTO>>(list.ToList());
            return res;
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var filterBll = mapper.Map<WarehouseRepack2packageFilterDTO, WarehouseRepack2packageFilter>(filter as WarehouseRepack2packageFilterDTO);
            // The repository fills count and receives skip and pageSize unchanged, so it does the
            // paging.
            var list = Database.WarehouseRepack2package.Find(filterBll, out count, skip, pageSize);
            var res = mapper.Map<IEnumerable<warehouse_repack2package>, List<WarehouseRepack2packageDTO>>(list.ToList());
            return res;
        }

        public AbstractDTO Get(int? id)
        {
            AbstractDTO aDto = null;
            if (id != null)
            {
                var record = Database.WarehouseRepack2package.Get(id.Value);

                // A missing record gives a null result and a logged warning instead of an
                // exception.
                if (record != null)
                {
                    aDto = mapper.Map<warehouse_repack2package, WarehouseRepack2packageDTO>(record);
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
            var list = Database.WarehouseRepack2package.GetAll().ToList();
            var res = mapper.Map<IEnumerable<warehouse_repack2package>, List<WarehouseRepack2packageDTO>>(list);
            return res;
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseRepack2packageDTO;

            var updatedEntity = Database.WarehouseRepack2package.Get(dto.id);
            if (updatedEntity != null)
            {
                // Copies the DTO's values onto the loaded entity instead of building a new one,
                // then passes that same instance to Update and saves.
                mapper.Map(dto, updatedEntity);
                Database.WarehouseRepack2package.Update(updatedEntity);
                Database.Save();
            }
            else
            {
                // An unknown id only logs a warning; nothing is changed.
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);
            }
        }
    }
}
