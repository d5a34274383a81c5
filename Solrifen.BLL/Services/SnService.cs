/*
 * Maps serial-number DTOs to and from `sn` entities with a private AutoMapper instance and hands
 * every read and write to the `Sns` repository of the unit of work passed in. Most single-record
 * writes call the repository and then `Save`, while the list update queues all its changes and
 * calls `Save` once. Filter-based methods first map an `SnFilterDTO` to an `SnFilter`, then query,
 * count, update or delete with it. Entity-to-DTO mapping flattens product, batch and user details
 * from the related batch and production. Disposing the service disposes the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Repositories;
using Solrifen.DAL.Entities.UpdateObjects;

using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;

using Solrifen.Log;
using Solrifen.Extensions;

using AutoMapper;

namespace Solrifen.BLL.Services
{
    public class SnService : ISeriesService
    {
        /// <summary>
        /// Built once in the constructor and used by every method to convert between DTOs,
        /// entities, filters and update objects.
        /// </summary>
        private IMapper mapper;

        private IUnitOfWork Database { get; set; }

        public SnService(IUnitOfWork uow)
        {
            Database = uow;

            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<SnDTO, sn>().Ignore(record => record.warehouse_samples).Ignore(record => record.warehouse_shipment).Ignore(record => record.warehouse_relabeling).Ignore(record => record.warehouse_move_destruction).Ignore(record => record.warehouse_destruction).Ignore(record => record.warehouse_return).Ignore(record => record.batch);
                // Product fields are read two levels down through `batch.production`, and
                // `user_name` is joined from the production's user. For example, first_name "A",
                // last_name "B" and login "ab" give "A B (ab)".
                cfg.CreateMap<sn, SnDTO>().ForMember(dst => dst.product_gtin, opt => opt.MapFrom(src => src.batch.production.product_gtin))
                                          .ForMember(d => d.product_name, opt => opt.MapFrom(src => src.batch.production.product_name))
                                          .ForMember(dst => dst.product_shelf_life, opt => opt.MapFrom(src => src.batch.production.product_shelf_life))
                                          .ForMember(dst => dst.batch_serial, opt => opt.MapFrom(src => src.batch.batch_serial))
                                          .ForMember(d => d.user_name, opt => opt.MapFrom(src => src.batch.production.user.first_name + " " + src.batch.production.user.last_name + " (" + src.batch.production.user.login + ")"));
                cfg.CreateMap<SnFilterDTO, SnFilter>();
                cfg.CreateMap<SnDTO, SnUpdateObject>();

            });
            // Throws during construction if any destination member of these maps has no source or
            // ignore rule, so an added property must be mapped before the service can be created.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public void Create(AbstractDTO dto)
        {
            // Maps to a new entity. The repository's `Create` queues it, and nothing is stored
            // until `Save` on the next line.
            sn record = mapper.Map<SnDTO, sn>(dto as SnDTO);

            Database.Sns.Create(record);
            Database.Save();
        }

        public void CreateSeries(IEnumerable<AbstractDTO> lst)
        {
            // If `lst` is null, the null-conditional passes null to the mapper, which by
            // AutoMapper's default yields an empty list, so no rows are added.
            Database.Sns.AddRange(mapper.Map<IEnumerable<SnDTO>, List<sn>>(lst?.Cast<SnDTO>()));
            Database.Save();
        }

        public void Delete(int? id)
        {
            // A null id only logs a warning. Nothing is deleted and `Save` is not called.
            if (id != null)
            {
                Database.Sns.Delete((int)id);
                Database.Save();
            }
            else
            {
                Util.log.Warn("Record id is not specified");
            }
        }

        public void Dispose() =>
            Database.Dispose();

        /// <summary>
        /// Returns null both when the id is null and when no record has that id, and logs a
        /// different warning for each case.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            SnDTO record = null;
            if (id != null)
            {
                var db_record = Database.Sns.Get((int)id);
                if (db_record != null)
                {
                    record = mapper.Map<sn, SnDTO>(db_record);
                }
                else
                {
                    Util.log.Warn("Record with id {0} not found", id);
                }
            }
            else
            {
                Util.log.Warn("Record id is not specified");
            }

            return record;
        }

        public IEnumerable<AbstractDTO> GetAll() =>
            mapper.Map<IEnumerable<sn>, List<SnDTO>>(Database.Sns.GetAll().ToList());

        public IEnumerable<AbstractDTO> GetByBatch(int batch_id)
        {
            return null;
        }

        /// <summary>
        /// Only `status` is set on the filter. Every other filter field keeps its default when it
        /// is mapped to `SnFilter`.
        /// </summary>
        public IEnumerable<AbstractDTO> GetByStatus(byte status) => Find(new SnFilterDTO { status = status });

        public void Update(AbstractDTO aDto)
        {
            SnDTO dto = aDto as SnDTO;
            sn record = Database.Sns.Get(dto.id);

            if (record != null)
            {
                // Maps onto the loaded entity instead of creating a new one, so members the map
                // does not write keep their stored values.
                mapper.Map<SnDTO, sn>(dto, record);
                Database.Sns.Update(record);
                Database.Save();
            }
            else
            {
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);
            }
        }

        public long Count(IFilterDTO filter = null)
        {
            // A null filter is passed straight to the repository as its unfiltered count.
            if (filter == null)
                return Database.Sns.Count(null);

            return Database.Sns.Count(mapper.Map<SnFilterDTO, SnFilter>(filter as SnFilterDTO));
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter sqlFilter = mapper.Map<SnFilterDTO, SnFilter>(filter as SnFilterDTO);
            // The repository fills `count`, and `skip` and `pageSize` are passed through unchanged
            // for paging.
            IEnumerable<sn> records = Database.Sns.Find(sqlFilter, out count, skip, pageSize);

            return mapper.Map<IEnumerable<sn>, List<SnDTO>>(records.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter sqlFilter = mapper.Map<SnFilterDTO, SnFilter>(filter as SnFilterDTO);
            IEnumerable<sn> records = Database.Sns.Find(sqlFilter);

            return mapper.Map<IEnumerable<sn>, List<SnDTO>>(records.ToList());
        }

        public void Update(IFilterDTO filterDto, AbstractDTO dto)
        {
            SnFilterDTO dbFilter = filterDto as SnFilterDTO;
            SnDTO dtoRecord = dto as SnDTO;

            // Bulk update: the filter selects the rows, and the `SnUpdateObject` built from the
            // DTO carries the new values.
            Database.Sns.Update(mapper.Map<SnFilterDTO, SnFilter>(dbFilter), mapper.Map<SnDTO, SnUpdateObject>(dtoRecord));
            Database.Save();
        }

        public void Update(IEnumerable<AbstractDTO> lst)
        {
            foreach (SnDTO record in lst)
            {
                // Ids with no stored record are skipped without a warning. The rest are written
                // together by the single `Save` after the loop.
                sn db_record = Database.Sns.Get(record.id);

                if (db_record != null)
                {
                    mapper.Map<SnDTO, sn>(record, db_record);
                    Database.Sns.Update(db_record);
                }
            }

            Database.Save();
        }

        public void Delete(IFilterDTO filterDto)
        {
            SnFilterDTO dbFilter = filterDto as SnFilterDTO;

            // Removes every row the mapped filter selects, then commits.
            Database.Sns.Delete(mapper.Map<SnFilterDTO, SnFilter>(dbFilter));
            Database.Save();
        }
    }
}
