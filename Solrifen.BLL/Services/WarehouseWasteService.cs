using System.Collections.Generic;
using System.Linq;
using System;

using AutoMapper;

using Solrifen.DAL.Repositories;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;

using Solrifen.Log;
using Solrifen.Extensions;


namespace Solrifen.BLL.Services
{
    /// <summary>
    /// Сервис "Отходы"
    /// </summary>
    public class WarehouseWasteService : IService
    {
        /// <summary>
        /// Соединение с хранилищем данных
        /// </summary>
        public IUnitOfWork Database { get; set; }

        /// <summary>
        /// Объект для трансформации сущностей в соответствующие классы передачи данных
        /// </summary>
        private IMapper mapper;

        /// <summary>
        /// Инициализация сервиса
        /// </summary>
        /// <param name="uow">Хранилище данных</param>
        public WarehouseWasteService(IUnitOfWork uow)
        {
            Database = uow;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                //Преобразование информации об отходах в объекты предметной области и наоборот
                cfg.CreateMap<warehouse_waste, WarehouseWasteDTO>()
                    .ForMember(d => d.batch_serial, opt => opt.MapFrom(src => src.batch.batch_serial))
                    .ForMember(d => d.product_name, opt => opt.MapFrom(src => src.batch.production.product_name))
                    .PreserveReferences()
                    .ReverseMap()
                    .Ignore(x => x.batch)
                    .PreserveReferences();

                //Объединение фильтров
                cfg.CreateMap<WarehouseWasteFilter, WasteFilterDTO>()
                    .ReverseMap();

                //Преобразование информации о складе в объекты предметной области и наоборот
                AutoMappingHelper.WarehouseCreateMap(cfg);
            });

#if DEBUG
            config.AssertConfigurationIsValid();
#endif
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// Возвращает количество объектов, подпадающих под условие
        /// </summary>
        /// <param name="filter">Фильтр записей</param>
        /// <returns>Количество записей, подпадающих под условие</returns>
        public long Count(IFilterDTO filter = null)
        {
            if (filter == null)
                return Database.WarehouseWaste.Count(null);
            else
            {
                IFilter abstractFilter = mapper.Map<WasteFilterDTO, WarehouseWasteFilter>(filter as WasteFilterDTO);
                return Database.WarehouseWaste.Count(abstractFilter);
            }
        }

        /// <summary>
        /// Создание записи
        /// </summary>
        /// <param name="aDto">Параметры записи</param>
        /// <returns>Идентификатор созданной записи</returns>
        public int? Create(AbstractDTO aDto)
        {
            WarehouseWasteDTO dto = aDto as WarehouseWasteDTO;
            warehouse_waste entity = mapper.Map<WarehouseWasteDTO, warehouse_waste>(dto);

            Database.WarehouseWaste.Create(entity);
            Database.Save();

            return entity.id;
        }

        /// <summary>
        /// Удаление множества записей по фильтру
        /// </summary>
        /// <param name="filter">Фильтр для записей</param>
        public void Delete(IFilterDTO filter)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Удаляет запись по идентификатору
        /// </summary>
        /// <param name="id">Идентификатор записи</param>
        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.WarehouseWaste.Delete(id.Value);
                Database.Save();
            }
            else
                Util.log.Warn("id is NULL");
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public void Dispose()
        {
            Database.Dispose();
        }

        /// <summary>
        /// Возвращает набор записей, соответствующие критерию
        /// </summary>
        /// <param name="filter">Критерий выбора записей</param>
        /// <returns>Набор записей, подпадающих под критерий</returns>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter abstractFilter = mapper.Map<WasteFilterDTO, WarehouseWasteFilter>(filter as WasteFilterDTO);
            IEnumerable<warehouse_waste> entities = Database.WarehouseWaste.Find(abstractFilter);


            return mapper.Map<IEnumerable<warehouse_waste>, List<WarehouseWasteDTO>>(entities.ToList());
        }

        /// <summary>
        /// Возвращает набор записей, соответствующие критерию
        /// </summary>
        /// <param name="filter">Критерий выбора записей</param>
        /// <param name="count">Возвращает общее количество записей в выборке</param>
        /// <param name="skip">Количество записей, которые необходимо пропустить</param>
        /// <param name="pageSize">Количество записей, которые необходимо вернуть</param>
        /// <returns>Набор записей, подпадающих под критерий</returns>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter abstractFilter = mapper.Map<WasteFilterDTO, WarehouseWasteFilter>(filter as WasteFilterDTO);
            IEnumerable<warehouse_waste> entities = Database.WarehouseWaste.Find(abstractFilter, out count, skip, pageSize);

            return mapper.Map<IEnumerable<warehouse_waste>, List<WarehouseWasteDTO>>(entities.ToList());
        }

        /// <summary>
        /// Возвращает данные о записи
        /// </summary>
        /// <param name="id">Идентификатор записи</param>
        /// <returns>Данные о записи</returns>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO dto = null;

            if (id.HasValue)
            {
                warehouse_waste entity = Database.WarehouseWaste.Get(id.Value);

                if (entity != null)
                    dto = mapper.Map<warehouse_waste, WarehouseWasteDTO>(entity);
                else
                    Util.log.Warn("Record with id {0} not found", id.Value);
            }
            else
                Util.log.Warn("id is NULL");

            return dto;
        }

        /// <summary>
        /// Возвращает все записи
        /// </summary>
        /// <returns>Все записи</returns>
        public IEnumerable<AbstractDTO> GetAll()
        {
            List<warehouse_waste> entities = Database.WarehouseWaste.GetAll().ToList();
            return mapper.Map<IEnumerable<warehouse_waste>, List<WarehouseWasteDTO>>(entities);
        }

        /// <summary>
        /// Обновление записей
        /// </summary>
        /// <param name="aDto">Параметры записи</param>
        public void Update(AbstractDTO aDto)
        {
            WarehouseWasteDTO dto = aDto as WarehouseWasteDTO;
            warehouse_waste entity = Database.WarehouseWaste.Get(dto.id);

            if (entity != null)
            {
                mapper.Map(dto, entity);
                Database.WarehouseWaste.Update(entity);
                Database.Save();

                return;
            }

            Util.log.Warn("Запись с id = {0} не найдена", dto.id);
        }
    }
}
