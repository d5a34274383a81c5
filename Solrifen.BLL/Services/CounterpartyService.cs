/*
 * Provides create, read, update, delete, count and filtered search for counterparty records by
 * converting between CounterpartyDTO objects and counterparty entities with an AutoMapper mapper
 * built once in the constructor. Every call goes through the Database unit of work: writes change
 * the Counterparties repository and then call Save, and reads fetch entities and map them to DTOs.
 * Missing ids and records are logged as warnings instead of thrown, and Dispose releases the unit
 * of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.Log;
using Solrifen.DAL.Repositories;
using Solrifen.BLL.Logic;

namespace Solrifen.BLL.Services
{
    public class CounterpartyService : IService
    {
        /// <summary>
        /// Builds the mapper from the shared counterparty maps; AssertConfigurationIsValid throws
        /// during construction if any destination member is left unmapped, so a mapping gap shows
        /// up here rather than on first use.
        /// </summary>
        public CounterpartyService(IUnitOfWork uow)
        {
            Database = uow;

            var config = new MapperConfiguration(cfg => {
                AutoMappingHelper.CounterpartyCreateMap(cfg);
            });

            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }
        /// <summary>
        /// aDto must be a CounterpartyDTO, since the as-cast yields null for any other type. The
        /// DTO is mapped onto the entity already loaded by id, so the repository updates that same
        /// instance; when no record matches, nothing is saved and only a warning is logged.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            var counterparty = aDto as CounterpartyDTO;
            var cont = Database.Counterparties.Get(counterparty.id);
            if (cont != null)
            {
                mapper.Map(counterparty, cont);
                Database.Counterparties.Update(cont);
                Database.Save();
            }
            else Util.log.Warn("Запись с id = {0} не найдена", counterparty.id);
        }
        public int? Create(AbstractDTO aDto)
        {
            var counterpartyDto = aDto as CounterpartyDTO;
            var c = mapper.Map<CounterpartyDTO, counterparty>(counterpartyDto);
            Database.Counterparties.Create(c);
            Database.Save();
            // Returns the entity's id as it stands after Save has persisted it.
            return c.id;
        }
        public IEnumerable<AbstractDTO> GetAll()
        {
            var ds = Database.Counterparties.GetAll().ToList();
            return mapper.Map<IEnumerable<counterparty>, List<CounterpartyDTO>>(ds);
        }
        /// <summary>
        /// Returns null, with a warning, both when id is null and when no record has that id.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO counterpartyDto = null;
            if (id.HasValue)
            {
                var obj = Database.Counterparties.Get(id.Value);
                if (obj != null)
                {
                    counterpartyDto = mapper.Map<counterparty, CounterpartyDTO>(obj);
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
            return counterpartyDto;
        }
        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.Counterparties.Delete(id.Value);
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
        /// A null filter counts all counterparties; otherwise the DTO filter is converted to the
        /// DAL CounterpartyFilter first.
        /// </summary>
        public long Count(IFilterDTO filter)
        {
            if (filter == null)
            {
                return Database.Counterparties.Count();
            }
            else
            {
                return Database.Counterparties.Count(mapper.Map<CounterpartyFilterDTO, CounterpartyFilter>(filter as CounterpartyFilterDTO));
            }

        }
        /// <summary>
        /// count is set by the repository, and skip and pageSize are passed to it unchanged; the
        /// page is materialised with ToList before it is mapped to a List of CounterpartyDTO.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter dalfilter = mapper.Map<CounterpartyFilterDTO, CounterpartyFilter>(filter as CounterpartyFilterDTO);
            var ds = Database.Counterparties.Find(dalfilter, out count, skip, pageSize);
            var cnt = ds.Count();
            return mapper.Map<IEnumerable<counterparty>, List<CounterpartyDTO>>(ds.ToList());
        }
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter dalfilter = mapper.Map<CounterpartyFilterDTO, CounterpartyFilter>(filter as CounterpartyFilterDTO);
            var ds = Database.Counterparties.Find(dalfilter);
            return mapper.Map<IEnumerable<counterparty>, List<CounterpartyDTO>>(ds.ToList());
        }
        public IUnitOfWork Database { get; set; }
        private IMapper mapper;
        /// <summary>
        /// Deleting by filter is not offered and always throws NotSupportedException.
        /// </summary>
        public void Delete(IFilterDTO filter)
        {
            throw new NotSupportedException();
        }
    }
}
