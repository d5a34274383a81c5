/*
 * Treats fns settings as a single record exposed through ISingleService. Get returns the first
 * stored row as an FnsDTO, and when the table is empty it builds a DTO with a blank url, hands its
 * mapped entity to the repository's Create and returns that DTO. Update maps a DTO straight to a
 * new fns entity and passes it to the repository without loading the stored row.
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
    public class FnsService : ISingleService, IDisposable
    {
        private IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public FnsService(IUnitOfWork uow)
        {
            this.Database = uow;

            var config = new MapperConfiguration(cfg =>
            {
                // PreserveReferences in both directions makes AutoMapper reuse an already mapped
                // instance when the same object appears again in a graph, so cyclic references do
                // not recurse without end.
                cfg.CreateMap<fns, FnsDTO>()
                    .PreserveReferences()
                    .ReverseMap()
                    .PreserveReferences();
                
                cfg.CreateMap<FnsFilterDTO, FnsFilter>().ReverseMap();
            });

            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public AbstractDTO Get()
        {
            AbstractDTO result = null;
            // All rows are loaded and only the first is used.
            var fns = Database.Fns.GetAll().ToList();
            if (fns.Count() > 0)
            {
                result = mapper.Map<FnsDTO>(fns[0]);
            }
            else
            {
                result = new FnsDTO() { url = "" };
                Database.Fns.Create(mapper.Map<fns>(result));
            }

            return result;
        }

        public void Update(AbstractDTO dto)
        {
            Database.Fns.Update(mapper.Map<fns>(dto));
        }

        public void Dispose()
        {
            Database.Dispose();
        }
    }
}
