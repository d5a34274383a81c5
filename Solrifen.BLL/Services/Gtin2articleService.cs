/*
 * Manages gtin2article records as Gtin2articleDTO objects through IService, converting with an
 * AutoMapper instance built in the constructor and reading and writing through the Gtin2articles
 * repository of the injected unit of work. Filters arrive as IFilterDTO, are cast to
 * Gtin2articleFilterDTO and mapped to Gtin2articleFilter before the repository sees them. Create,
 * Update and Delete by id save through Database.Save(), and Create swallows exceptions and returns
 * null. Disposing the service disposes the unit of work.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.DAL.Interfaces;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.DAL.Repositories;
using Solrifen.Log;
using Solrifen.DAL.Entities;
using Solrifen.Extensions;

namespace Solrifen.BLL.Services
{
    public class Gtin2articleService : IService, IDisposable
    {
        private IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public Gtin2articleService(IUnitOfWork uow)
        {
            this.Database = uow;

            var config = new MapperConfiguration(cfg =>
            {
                // The entity-to-DTO map is reversed for Create and Update, and the Ignore
                // extension is applied to equipment on the DTO-to-gtin2article side.
                cfg.CreateMap<gtin2article, Gtin2articleDTO>()
                .ReverseMap()
                .Ignore(r => r.equipment);

                // The filter map is declared from the data-layer filter to the DTO and then
                // reversed; the reversed direction, Gtin2articleFilterDTO to Gtin2articleFilter,
                // is the one Find and Count use.
                cfg.CreateMap<Gtin2articleFilter, Gtin2articleFilterDTO>().ReverseMap();
            });
            // Throws at construction if a destination member of either map is left unmapped.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// Returns the new row's id as read from the entity after Save, or null when any step
        /// throws; the exception is logged and not rethrown.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            int? result = null;
            try
            {
                var dto = aDto as Gtin2articleDTO;
                var entity = mapper.Map<Gtin2articleDTO, gtin2article>(dto);

                Database.Gtin2articles.Create(entity);
                Database.Save();

                result = entity.id;

            }
            catch (Exception ex)
            {
                Util.log.Error((Exception)ex, "FAILED! Exception!");
            }
            return result;
        }


        /// <summary>
        /// A null id only logs a warning; nothing is deleted or saved.
        /// </summary>
        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.Gtin2articles.Delete(id.Value);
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
        /// count comes straight from the repository's out parameter, while the returned list holds
        /// the items the repository returns for skip and pageSize, materialized with ToList before
        /// mapping.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var f = mapper.Map<Gtin2articleFilter>(filter as Gtin2articleFilterDTO);

            var items = Database.Gtin2articles.Find(f, out count, skip, pageSize);
            var total = items.Count();

            return mapper.Map<IEnumerable<gtin2article>, List<Gtin2articleDTO>>(items.ToList());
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
                var item = Database.Gtin2articles.Get(id.Value);
                if (item != null)
                {
                    result = mapper.Map<gtin2article, Gtin2articleDTO>(item);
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

        public IEnumerable<AbstractDTO> GetAll()
        {
            var items = Database.Gtin2articles.GetAll().ToList();

            return mapper.Map<IEnumerable<gtin2article>, List<Gtin2articleDTO>>(items);
        }

        /// <summary>
        /// A null filter counts every row without mapping a filter; otherwise the DTO filter is
        /// mapped first.
        /// </summary>
        public long Count(IFilterDTO filter)
        {
            if (filter == null)
            {
                return Database.Gtin2articles.Count();
            }

            var f = mapper.Map<Gtin2articleFilter>(filter as Gtin2articleFilterDTO);
            var result = Database.Gtin2articles.Count(f);

            return result;
        }

        /// <summary>
        /// Loads the row by item.id and copies the DTO onto it in place with mapper.Map(source,
        /// destination) before Update and Save; when no row has that id, only an error is logged.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            var item = aDto as Gtin2articleDTO;

            var entity = Database.Gtin2articles.Get(item.id);

            if (entity != null)
            {
                mapper.Map(item, entity);
                Database.Gtin2articles.Update(entity);
                Database.Save();
            }
            else
            {
                Util.log.Error("item is NULL");
            }

        }

        /// <summary>
        /// Unpaged variant: returns every match for the filter, with no count.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var f = mapper.Map<Gtin2articleFilter>(filter as Gtin2articleFilterDTO);
            var entities = Database.Gtin2articles.Find(f);
            var result = mapper.Map<IEnumerable<gtin2article>, List<Gtin2articleDTO>>(entities.ToList());

            return result;
        }

        public void Delete(IFilterDTO filter)
        {
            throw new NotImplementedException();
        }
    }
}
