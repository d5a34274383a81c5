using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using System;

using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;

using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.DAL.Entities;

using Solrifen.Log;
using Solrifen.Extensions;
using Solrifen.BLL.Logic;


namespace Solrifen.BLL.Services
{
    /// <summary>
    /// Сервис "Склад"
    /// </summary>
    public class WarehouseService : IService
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
        public WarehouseService(IUnitOfWork uow)
        {
            Database = uow;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                //Преобразование информации о складе в объекты предметной области и наоборот
                AutoMappingHelper.WarehouseCreateMap(cfg);

                //Преобразование информации об образцах для отгрузки в объекты предметной области и наоборот
                cfg.CreateMap<WarehouseSamplesDTO, DAL.Entities.warehouse_samples>()
                    .Ignore(x => x.batch)
                    .Ignore(x => x.sn)
                    .ReverseMap()
                    .ForMember(d => d.batch_serial, opt => opt.MapFrom(src => src.batch.batch_serial))
                    .ForMember(d => d.product_gtin, opt => opt.MapFrom(src => src.batch.production.product_gtin))
                    .ForMember(d => d.product_name, opt => opt.MapFrom(src => src.batch.production.product_name));

                //Преобразование информации об отгрузках в объекты предметной области и наоборот
                cfg.CreateMap<WarehouseShipmentDTO, DAL.Entities.warehouse_shipment>()
                    .Ignore(x => x.pallet)
                    .Ignore(x => x.sn)
                    .Ignore(x => x.wrapper)
                    .Ignore(x => x.@case)
                    .ForMember(d => d.warehouse_shipment2batch, opt => opt.MapFrom(src => src.shipment2batch))
                    .ForMember(d => d.warehouse_shipment2item, opt => opt.MapFrom(src => src.shipment2item))
                    .ReverseMap();

                cfg.CreateMap<WarehouseShipment2batchDTO, DAL.Entities.warehouse_shipment2batch>()
                    .ForMember(d => d.warehouse_shipment, opt => opt.MapFrom(src => src.shipment))
                    .PreserveReferences()
                    .ReverseMap()
                    .ForMember(d => d.shipment, opt => opt.MapFrom(src => src.warehouse_shipment))
                    .PreserveReferences();

                cfg.CreateMap<WarehouseShipment2itemDTO, DAL.Entities.warehouse_shipment2item>()
                    .Ignore(x => x.warehouse_shipment)
                    .PreserveReferences()
                    .ReverseMap()
                    .PreserveReferences();

                //Преобразование информации о пользователе системы в объекты предметной области и наоборот
                cfg.CreateMap<DAL.Entities.user, UserDTO>()
                    .ForMember(d => d.role_name, opt => opt.MapFrom(src => src.role.role_name))
                    .Ignore(d => d.password);

                //Объединение фильтров
                cfg.CreateMap<WarehouseFilterDTO, DAL.Repositories.WarehouseFilter>();

                //Преобразование информации о серии в объекты предметной области и наоборот
                AutoMappingHelper.BatchCreateMap(cfg);
            });

#if DEBUG
            config.AssertConfigurationIsValid();
#endif
            mapper = config.CreateMapper();
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseDTO;
            var entity = Database.Warehouse.Get(dto.id);

            if (entity != null)
            {
                mapper.Map(dto, entity);
                Database.Warehouse.Update(entity);
                Database.Save();

                return;
            }

            Util.log.Warn("Запись с id = {0} не найдена", dto.id);
        }

        public int? Create(AbstractDTO aDto)
        {
            var dto = aDto as WarehouseDTO;
            var entity = mapper.Map<WarehouseDTO, warehouse>(dto);

            Database.Warehouse.Create(entity);
            Database.Save();

            return entity.id;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            var entities = Database.Warehouse.GetAll().ToList();
            return mapper.Map<IEnumerable<warehouse>, List<WarehouseDTO>>(entities);
        }

        public AbstractDTO Get(int? id)
        {
            AbstractDTO dto = null;

            if (id.HasValue)
            {
                var entity = Database.Warehouse.Get(id.Value);

                if (entity != null)
                    dto = mapper.Map<warehouse, WarehouseDTO>(entity);
                else
                    Util.log.Warn("Record with id {0} not found", id.Value);
            }
            else
                Util.log.Warn("id is NULL");

            return dto;
        }

        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.Warehouse.Delete(id.Value);
                Database.Save();
            }
            else
                Util.log.Warn("id is NULL");
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        /// <summary>
        /// Возвращает количество объектов, подпадающих под условие
        /// </summary>
        /// <param name="filter">Фильтр записей</param>
        /// <returns>Количество записей, подпадающих под условие</returns>
        public long Count(IFilterDTO filter)
        {
            if (filter == null)
                return Database.Warehouse.Count(null);
            else
            {
                IFilter abstractFilter = mapper.Map<WarehouseFilterDTO, WarehouseFilter>(filter as WarehouseFilterDTO);
                return Database.Warehouse.Count(abstractFilter);
            }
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
            IFilter abstractFilter = mapper.Map<WarehouseFilterDTO, WarehouseFilter>(filter as WarehouseFilterDTO);
            IEnumerable<warehouse> entities = Database.Warehouse.Find(abstractFilter, out count, skip, pageSize);

            return mapper.Map<IEnumerable<warehouse>, List<WarehouseDTO>>(entities.ToList());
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
        /// Возвращает набор записей, соответствующие критерию
        /// </summary>
        /// <param name="filter">Критерий выбора записей</param>
        /// <returns>Набор записей, подпадающих под критерий</returns>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter abstractFilter = mapper.Map<WarehouseFilterDTO, WarehouseFilter>(filter as WarehouseFilterDTO);
            IEnumerable<warehouse> entities = Database.Warehouse.Find(abstractFilter);

            return mapper.Map<IEnumerable<warehouse>, List<WarehouseDTO>>(entities.ToList());
        }
    }
}
