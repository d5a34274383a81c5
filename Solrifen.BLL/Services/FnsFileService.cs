/*
 * Provides create, read, update, delete, counting and filtered search for fns_file records as
 * FnsFileDTO objects through IService, using the FnsFile repository of the injected unit of work.
 * The constructor declares the DTO-to-entity map and reverses it for reads, and maps
 * FnsFileFilterDTO to the data layer's FnsFileFilter for Count and both Find overloads. Create,
 * Update and Delete by id each end with Database.Save(). Disposing the service disposes the unit
 * of work.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.DAL.Repositories;
using Solrifen.Log;
using Solrifen.Extensions;

namespace Solrifen.BLL.Services
{


    public class FnsFileService : IService, IDisposable
    {
        /// <summary>
        /// Database is public with a setter, so outside code can read or replace the unit of work
        /// after construction; each method uses whatever is set at call time.
        /// </summary>
        public IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public FnsFileService(IUnitOfWork uow)
        {
            this.Database = uow;

            var config = new MapperConfiguration(cfg =>
            {
                // The map is declared DTO to entity, with the Ignore extension applied to
                // fns_document on that side, and then reversed, so reads from entity to DTO come
                // from ReverseMap.
                cfg.CreateMap<FnsFileDTO, fns_file>()
                .Ignore(record => record.fns_document)
                .ReverseMap();
            cfg.CreateMap<FnsFileFilterDTO, FnsFileFilter>();
        });

            // Validation throws at construction if a destination member of either map is left
            // unmapped.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// Finds the stored row by item.id, overwrites its fields from the DTO in place, then
        /// updates and saves; a missing row only logs a warning.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            var item = aDto as FnsFileDTO;

            var entity = Database.FnsFile.Get(item.id);

            if (entity != null)
            {
                mapper.Map(item, entity);
                Database.FnsFile.Update(entity);
                Database.Save();
            }
            else
                Util.log.Warn("Запись с id = {0} не найдена", item.id);

        }

        /// <summary>
        /// No try/catch: a failing save propagates, and the returned id is whatever entity.id holds
        /// after Save.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            var item = aDto as FnsFileDTO;
            var entity = mapper.Map<FnsFileDTO, fns_file>(item);

            Database.FnsFile.Create(entity);
            Database.Save();

            return entity.id;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            var entities = Database.FnsFile.GetAll().ToList();

            return mapper.Map<IEnumerable<fns_file>, List<FnsFileDTO>>(entities);
        }

        /// <summary>
        /// Returns null both for a null id and for an id with no row, logging a different warning
        /// for each case.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO result = null;

            if (id != null)
            {
                var item = Database.FnsFile.Get(id.Value);
                if (item != null)
                {
                    result = mapper.Map<fns_file, FnsFileDTO>(item);
                }
                else
                {
                    Util.log.Warn("Record with id {0} not found", id.Value);
                }
            }
            else
            {
                Util.log.Warn("id is NULL");
            }

            return result;
        }

        public void Delete(int? id)
        {
            if (id != null)
            {
                Database.FnsFile.Delete(id.Value);
                Database.Save();
            }
            else
            {
                Util.log.Warn("id is NULL");
            }

        }

        public void Dispose()
        {
            Database.Dispose();
        }

        /// <summary>
        /// A null filter counts all rows without mapping a filter.
        /// </summary>
        public long Count(IFilterDTO filter)
        {
            if (filter == null)
            {
                return Database.FnsFile.Count();
            }

            var f = mapper.Map<FnsFileFilter>(filter as FnsFileFilterDTO);
            var result = Database.FnsFile.Count(f);

            return result;
        }

        /// <summary>
        /// default(int?) is null, so omitting skip and pageSize passes nulls on to the repository;
        /// count comes from the repository's out parameter.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            var f = mapper.Map<FnsFileFilter>(filter as FnsFileFilterDTO);
            
            var items = Database.FnsFile.Find(f, out count, skip, pageSize);
            var total = items.Count();
            var result = mapper.Map<IEnumerable<fns_file>, List<FnsFileDTO>>(items.ToList());
            
            return result;
        }

        /// <summary>
        /// Unpaged variant: returns every match, mapped to a list of FnsFileDTO.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var f = mapper.Map<FnsFileFilter> (filter as FnsFileFilterDTO);
            var entities = Database.FnsFile.Find(f);
            var result = mapper.Map<IEnumerable<fns_file>, List<FnsFileDTO>>(entities.ToList());
            return result;
        }

        public void Delete(IFilterDTO filter)
        {
            throw new NotImplementedException();
        }
    }
}
