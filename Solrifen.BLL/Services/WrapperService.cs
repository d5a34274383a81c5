/*
 * Implements create, read, update and delete operations, plus bulk operations, for wrapper records
 * over a unit of work. Public calls take AbstractDTO or IFilterDTO objects and cast them to the
 * wrapper-specific DTOs. AutoMapper maps these to entities, filters or update objects, which go to
 * Database.Wrappers, and results are mapped back to WrapperDTO lists. The mapper is built once in
 * the constructor and shared by every method. Single-record writes save at once, while
 * CreateSeries and the list Update save once at the end; in Get, Delete(int?) and
 * Update(AbstractDTO), a missing id or record is logged as a warning rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Solrifen.DAL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Entities;
using AutoMapper;
using Solrifen.DAL.Repositories;
using Solrifen.DAL.Entities.UpdateObjects;
using Solrifen.Log;
using Solrifen.Extensions;

namespace Solrifen.BLL.Services
{
    /// <summary>
    /// Сервис для работы с бандеролями
    /// </summary>
    public class WrapperService : ISeriesService, IDisposable
    {
        /// <summary>
        /// Built in the constructor from a configuration that is checked for completeness; it holds
        /// the four maps used below.
        /// </summary>
        private IMapper mapper;

        ///<summary>
        /// База данных
        /// </summary>
        private IUnitOfWork Database { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="uow">Единица работы с базой данных</param>
        public WrapperService(IUnitOfWork uow)
        {
            //база
            Database = uow;
            //mapper конфигурация
            var config = new MapperConfiguration(cfg =>
                            {
                                //dto - entity
                                cfg.CreateMap<WrapperDTO, wrapper>().Ignore(dest => dest.batch).Ignore(dest => dest.warehouse_shipment).Ignore(dest => dest.warehouse_move_destruction).Ignore(dest => dest.warehouse_destruction)
                                    .Ignore(dest => dest.warehouse_return).Ignore(dest => dest.production);
                                //entity - dto
                                cfg.CreateMap<wrapper, WrapperDTO>()
                                    .ForMember(d => d.batch_serial, opt => opt.MapFrom(src => src.batch.batch_serial))
                                    .ForMember(d => d.product_name, opt => opt.MapFrom(src => src.batch.production.product_name))
                                    .ForMember(d => d.product_gtin, opt => opt.MapFrom(src => src.batch.production.product_gtin))
                                    .ForMember(d => d.user_name, opt => opt.MapFrom(src => src.batch.production.user.first_name + " " + src.batch.production.user.last_name + " (" + src.batch.production.user.login + ")"));
                                //filter
                                cfg.CreateMap<WrapperFilterDTO, WrapperFilter>();
                                //update object
                                cfg.CreateMap<WrapperDTO, WrapperUpdateObject>();
                            });

            // Throws at construction if any destination member on the four maps is neither mapped
            // nor ignored. Adding a property to wrapper, WrapperDTO, WrapperFilter or
            // WrapperUpdateObject without a matching source or an Ignore therefore stops the
            // service from being created.
            config.AssertConfigurationIsValid();

            // The DTO-to-entity map ignores the six navigation properties, so mapping never
            // replaces loaded related entities. The reverse map flattens the batch serial, product
            // name and GTIN from batch and batch.production, and builds user_name as first name,
            // space, last name and login in parentheses, for example "A B (c)".
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// Создать запись
        /// возвращает id созданной записи
        /// </summary>
        /// <param name="aDto">Бандероль</param>
        public int? Create(AbstractDTO aDto)
        {
            int? retVal = null;

            WrapperDTO dto = aDto as WrapperDTO;

            // Uniqueness is checked by serial alone, so any existing wrapper with the same serial
            // blocks creation; a null result and an empty result both count as no match.
            IEnumerable<wrapper> wrappers = Database.Wrappers.Find(new WrapperFilter { serial = dto.serial });

            if (wrappers == null || wrappers.Count() == 0)
            {
                wrapper _wrapper = mapper.Map<WrapperDTO, wrapper>(dto);
                Database.Wrappers.Create(_wrapper);
                Database.Save();

                // The id is read only after Save. When the serial already exists, nothing is
                // written, a warning is logged and null is returned.
                retVal = _wrapper.id;
            }
            else
                Util.log.Warn("Wrapper with serial {0} already exists", dto.serial);

            return retVal;
        }

        /// <summary>
        /// Удалить запись
        /// </summary>
        /// <param name="id">id записи</param>
        public void Delete(int? id)
        {
            // A null id only logs a warning; nothing is deleted or saved.
            if (id.HasValue)
            {
                Database.Wrappers.Delete(id.Value);
                Database.Save();
            }
            else
                Util.log.Warn("Record id is not specified");
        }

        /// <summary>
        /// очистка ресурсов
        /// </summary>
        public void Dispose()
        {
            // Disposes the unit of work passed to the constructor, so neither that unit of work
            // nor this service should be used afterwards.
            Database.Dispose();
        }

        /// <summary>
        /// Найти записи по условию
        /// </summary>
        /// <param name="filter">Фильтр</param>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            // The filter must be a WrapperFilterDTO, because the as-cast yields null for any other
            // type.
            IFilter _filter = mapper.Map<WrapperFilterDTO, WrapperFilter>(filter as WrapperFilterDTO);
            // count comes straight from the repository, and skip and pageSize are passed on
            // unchanged.
            IEnumerable<wrapper> retVal = Database.Wrappers.Find(_filter, out count, skip, pageSize);
            // ToList materializes the results before they are mapped to a List<WrapperDTO>.
            return mapper.Map<IEnumerable<wrapper>, List<WrapperDTO>>(retVal.ToList());
        }

        /// <summary>
        /// Найти записи по условию
        /// </summary>
        /// <param name="filter">Фильтр</param>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter _filter = mapper.Map<WrapperFilterDTO, WrapperFilter>(filter as WrapperFilterDTO);

            // This unpaged variant returns every match of the filter.
            IEnumerable<wrapper> retVal = Database.Wrappers.Find(_filter);

            return mapper.Map<IEnumerable<wrapper>, List<WrapperDTO>>(retVal.ToList());
        }

        /// <summary>
        /// Получить одну запись по ее id
        /// </summary>
        /// <param name="id">id записи</param>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO retVal = null;

            // A null id and an unknown id both give null; the two cases are told apart only by the
            // text of the logged warning.
            if (id.HasValue)
            {
                wrapper wrap = Database.Wrappers.Get(id.Value);

                if (wrap != null)
                {
                    retVal = mapper.Map<wrapper, WrapperDTO>(wrap);
                }
                else
                    Util.log.Warn("Record with id {0} not found", id.Value);
            }
            else
                Util.log.Warn("Record id is not specified");

            return retVal;
        }

        /// <summary>
        /// Получить все записи
        /// </summary>
        public IEnumerable<AbstractDTO> GetAll()
        {
            // Loads the whole table before mapping, with no paging.
            var lst = Database.Wrappers.GetAll();

            return mapper.Map<IEnumerable<wrapper>, List<WrapperDTO>>(lst.ToList());
        }

        /// <summary>
        /// Количество элементов в таблице по фильтру
        /// </summary>
        public long Count(IFilterDTO filter = null)
        {
            long lcount;
            // A null filter is handed to the repository as null instead of being mapped.
            if (filter == null)
            {
                lcount = Database.Wrappers.Count(null);
            }
            else
            {
                lcount = Database.Wrappers.Count(mapper.Map<WrapperFilterDTO, WrapperFilter>(filter as WrapperFilterDTO));
            }
            return lcount;
        }

        /// <summary>
        /// Обновление записи
        /// </summary>
        /// <param name="aDto">Бандероль</param>
        public void Update(AbstractDTO aDto)
        {
            WrapperDTO dto = aDto as WrapperDTO;

            // dto must be a WrapperDTO, and its id selects the record to update.
            wrapper wrap = Database.Wrappers.Get(dto.id);

            if (wrap != null)
            {
                // Mapping onto the loaded entity overwrites its fields from the DTO, while the
                // ignored navigation properties keep their loaded values.
                wrap = mapper.Map<WrapperDTO, wrapper>(dto, wrap);

                Database.Wrappers.Update(wrap);
                Database.Save();
            }
            else
                Util.log.Warn("Record with id {0} not found", dto.id);
        }

        void ISeriesService.Create(AbstractDTO dto)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Создать за одно обращение к БД сразу несколько бандеролей
        /// </summary>
        /// <param name="lst">Бандероли</param>
        public void CreateSeries(IEnumerable<AbstractDTO> lst)
        {
            // All DTOs become entities in one AddRange and are written with one Save. Every
            // element must be a WrapperDTO, or Cast throws InvalidCastException while the list is
            // being mapped.
            Database.Wrappers.AddRange(mapper.Map<IEnumerable<WrapperDTO>, List<wrapper>>(lst?.Cast<WrapperDTO>()));
            Database.Save();
        }

        /// <summary>
        /// Получить одну бандероль по ее id
        /// </summary>
        /// <param name="id">id записи</param>
        AbstractDTO ISeriesService.Get(int? id)
        {
            // Calls through an ISeriesService reference run this explicit implementation instead
            // of the public Get, so the two must be kept alike.
            WrapperDTO retVal = null;

            if (id.HasValue)
            {
                wrapper wrap = Database.Wrappers.Get(id.Value);

                if (wrap != null)
                {
                    retVal = mapper.Map<wrapper, WrapperDTO>(wrap);
                }
                else
                    Util.log.Warn("Record with id {0} not found", id.Value);
            }
            else
                Util.log.Warn("Record id is not specified");

            return retVal;
        }

        /// <summary>
        ///  Получить записи по статусу
        /// </summary>
        /// <param name="status">Статус</param>
        public IEnumerable<AbstractDTO> GetByStatus(byte status)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получить записи по id партии
        /// </summary>
        /// <param name="batch_id">id партии</param>
        public IEnumerable<AbstractDTO> GetByBatch(int batch_id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Найти записи по условию
        /// </summary>
        /// <param name="predicate">Условие</param>
        public IEnumerable<AbstractDTO> Find(Expression<Func<AbstractDTO, bool>> predicate)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Найти записи по условию
        /// </summary>
        /// <param name="filter">Условие</param>
        /// <param name="includePaths">Связанные данные</param>
        /// <param name="page">Страница</param>
        /// <param name="pageSize">Размер страницы</param>
        /// <param name="sortExpressions">Сортировка</param>
        public IEnumerable<AbstractDTO> Find(Expression<Func<AbstractDTO, bool>> filter = null, string[] includePaths = null, int? page = 0, int? pageSize = default(int?), List<SortExpression<AbstractDTO>> sortExpressions = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Удалить всю продукцию по id партии
        /// </summary>
        public void DeleteByBatch(int batch_id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Обновить записи
        /// </summary>
        /// <param name="filterDto">Фильтр</param>
        /// <param name="dto">Новые значения</param>
        public void Update(IFilterDTO filterDto, AbstractDTO dto)
        {
            WrapperFilterDTO filter = filterDto as WrapperFilterDTO;

            WrapperDTO upObj = dto as WrapperDTO;

            // The filter and the new values are mapped to the repository's own filter and
            // update-object types and passed on together as one bulk update.
            Database.Wrappers.Update(mapper.Map<WrapperFilterDTO, WrapperFilter>(filter), mapper.Map<WrapperDTO, WrapperUpdateObject>(upObj));
        }

        /// <summary>
        /// Обновить записи в соответствии с их id, указанными в Dto
        /// </summary>
        /// <param name="lst">Бандероли</param>
        public void Update(IEnumerable<AbstractDTO> lst)
        {
            // Each item is looked up by its id, and items whose record is missing are skipped
            // without a log entry.
            foreach (var n in lst)
            {
                var m = n as WrapperDTO;

                var wrap = Database.Wrappers.Get(m.id);

                if (wrap != null)
                {
                    // Maps onto the loaded entity in place, so the returned object needs no
                    // assignment.
                    mapper.Map(m, wrap);
                    Database.Wrappers.Update(wrap);
                }
            }
            // One Save after the loop commits all updates together; an empty list still reaches
            // Save.
            Database.Save();
        }

        /// <summary>
        /// Удалить записи по условию
        /// </summary>
        /// <param name="filterDto">Фильтр</param>
        public void Delete(IFilterDTO filterDto)
        {
            var filter = filterDto as WrapperFilterDTO;
            // Deletes every record that matches the mapped filter, and the next line saves the
            // change.
            Database.Wrappers.Delete(mapper.Map<WrapperFilterDTO, WrapperFilter>(filter));
            Database.Save();
        }
    }
}
