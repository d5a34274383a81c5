/*
 * Holds the single erp settings record behind ISingleService, mapping erp entities to ErpDTO and
 * back with a mapper built in the constructor. Get returns the first row from the Erps repository;
 * when there is none it builds a DTO with blank text fields and erp_type 0, hands the mapped
 * entity to the repository's Create and returns that DTO. Update maps the DTO to a fresh erp
 * entity and passes it to the repository's Update without loading the stored row first.
 */
using AutoMapper;
using System;
using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.DAL.Repositories;
using Solrifen.Log;

namespace Solrifen.BLL.Services
{
    public class ErpService : ISingleService, IDisposable
    {
        private IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public ErpService(IUnitOfWork uow)
        {
            this.Database = uow;

            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<erp, ErpDTO>().ReverseMap();
                cfg.CreateMap<ErpFilterDTO, ErpFilter>().ReverseMap();
            });
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public AbstractDTO Get()
        {
            AbstractDTO result;
            // Only the first row is read; any further rows are ignored.
            var entity = Database.Erps.GetAll().FirstOrDefault();
            if (entity != null)
            {
                result = mapper.Map<ErpDTO>(entity);
            }
            else
            {
                result = new ErpDTO()
                {
                    erp_name = "",
                    erp_type = 0,
                    login = "",
                    password = "",
                    url = ""
                };

                Database.Erps.Create(mapper.Map<erp>(result));
            }

            return result;
        }

        public void Update(AbstractDTO dto)
        {
            Database.Erps.Update(mapper.Map<erp>(dto));
        }

        public void Dispose()
        {
            Database.Dispose();
        }
    }
}
