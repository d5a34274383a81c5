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
    /// <summary>
    /// Read-only service for statistics counts and filtered lists.
    /// </summary>
    public class StatisticsService : IService
    {
        private IMapper mapper;

        private IUnitOfWork Database { get; set; }

        public StatisticsService(IUnitOfWork uow)
        {
            Database = uow;

            var config = new MapperConfiguration(cfg =>
            {
                // Both directions are registered so that items and filters map either way.
                cfg.CreateMap<StatisticsItem, StatisticsItemDTO>().ReverseMap();
                cfg.CreateMap<StatisticsFilter, StatisticsFilterDTO>().ReverseMap();
            });
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public long Count(IFilterDTO filter = null)    
        {
            // Null counts all statistics rows without filtering.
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

            // The list is materialized before mapping so the query runs once.
            return mapper.Map<IEnumerable<StatisticsItem>, List<StatisticsItemDTO>>(records.ToList());
        }
    }
}
