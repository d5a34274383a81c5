/*
 * Exposes statistics rows through the shared service interface: each call maps DTOs or filters
 * with a private AutoMapper instance and delegates to the unit of work's `Statistics` repository.
 * Each write method calls `Save` right after the repository call. A null id makes `Get` return
 * null and `Delete` do nothing.
 */
using System.Linq;
using System.Collections.Generic;

using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;

using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.Extensions;

using AutoMapper;

namespace Solrifen.BLL.Services
{
    public class StatisticsService : IService
    {
        private IMapper mapper;

        private IUnitOfWork Database { get; set; }

        public StatisticsService(IUnitOfWork uow)
        {
            Database = uow;

            var config = new MapperConfiguration(cfg =>
            {
                // `ReverseMap` lets one definition serve both reads (entity to DTO) and writes
                // (DTO to entity). The same applies to the filter map.
                cfg.CreateMap<StatisticsItem, StatisticsItemDTO>().ReverseMap();
                cfg.CreateMap<StatisticsFilter, StatisticsFilterDTO>().ReverseMap();
            });
            // Fails at construction if either direction of these maps leaves a destination member
            // unmapped.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public long Count(IFilterDTO filter = null)    
        {
            if (filter == null)
                return Database.Statistics.Count(null);

            return Database.Statistics.Count(mapper.Map<StatisticsFilterDTO, StatisticsFilter>(filter as StatisticsFilterDTO));
        }

        public void Dispose() =>
            Database.Dispose();

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter sqlFilter = mapper.Map<StatisticsFilterDTO, StatisticsFilter>(filter as StatisticsFilterDTO);
            IEnumerable<StatisticsItem> records = Database.Statistics.Find(sqlFilter);

            return mapper.Map<IEnumerable<StatisticsItem>, List<StatisticsItemDTO>>(records.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter sqlFilter = mapper.Map<StatisticsFilterDTO, StatisticsFilter>(filter as StatisticsFilterDTO);
            // The repository fills `count` while applying `skip` and `pageSize`. The page is
            // materialized before mapping.
            return mapper.Map<IEnumerable<StatisticsItem>, List<StatisticsItemDTO>>(Database.Statistics.Find(sqlFilter, out count, skip, pageSize).ToList());
        }

        public IEnumerable<AbstractDTO> GetAll() =>
            mapper.Map<IEnumerable<StatisticsItem>, List<StatisticsItemDTO>>(Database.Statistics.GetAll().ToList());

        /// <summary>
        /// Statistics rows carry no id of their own, so null is returned.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            Database.Statistics.Create(mapper.Map<StatisticsItemDTO, StatisticsItem>(aDto as StatisticsItemDTO));
            Database.Save();
            return null;
        }

        public AbstractDTO Get(int? id) =>
            id == null ? null : mapper.Map<StatisticsItem, StatisticsItemDTO>(Database.Statistics.Get(id.Value));

        public void Update(AbstractDTO aDto)
        {
            // Builds a new entity from the DTO instead of loading the stored row, unlike
            // `SnService.Update`, and passes it to the repository.
            Database.Statistics.Update(mapper.Map<StatisticsItemDTO, StatisticsItem>(aDto as StatisticsItemDTO));
            Database.Save();
        }

        public void Delete(int? id)
        {
            if (id == null) return;
            Database.Statistics.Delete(id.Value);
            Database.Save();
        }

        public void Delete(IFilterDTO filter)
        {
            // Deletes every row matched by the mapped filter, then commits.
            Database.Statistics.Delete(mapper.Map<StatisticsFilterDTO, StatisticsFilter>(filter as StatisticsFilterDTO));
            Database.Save();
        }
    }
}
