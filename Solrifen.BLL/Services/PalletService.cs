/*
 * Turns pallet records into flattened DTOs and back, and runs create, read, update and delete on
 * them through the unit of work's Pallets repository. The constructor builds one AutoMapper
 * configuration per instance. Every other method maps the incoming DTO or filter with it, calls
 * the repository, and for most writes then calls Database.Save. Create refuses a pallet whose
 * serial already exists, and the series and filter-based methods act on many pallets at once.
 * Dispose releases the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Log;
using Solrifen.Extensions;

namespace Solrifen.BLL.Services
{
    public class PalletService : ISeriesService, IDisposable
    {
        /// <summary>
        /// Unit of work supplied by the caller; its Pallets repository serves the queries and its
        /// Save commits pending changes.
        /// </summary>
        private IUnitOfWork Database { get; set; }

        private IMapper mapper;

        public PalletService(IUnitOfWork uow)
        {
            Database = uow;

            // The mappings are checked once here: AssertConfigurationIsValid throws during
            // construction if any destination member is left unmapped, which is why the reverse
            // map explicitly ignores the navigation properties.
            var config = new MapperConfiguration(cfg =>
            {
                // Flattens the batch chain onto the DTO; user_name joins first name, last name and
                // login, so first_name "A", last_name "B" and login "ab" yield "A B (ab)".
                cfg.CreateMap<pallet, PalletDTO>()
                    .ForMember(d => d.batch_serial,
                        opt => opt.MapFrom(src => src.batch.batch_serial))
                    .ForMember(d => d.product_name,
                        opt => opt.MapFrom(src => src.batch.production.product_name))
                    .ForMember(d => d.product_gtin,
                        opt => opt.MapFrom(src => src.batch.production.product_gtin))
                    .ForMember(d => d.user_name,
                        opt => opt.MapFrom(src =>
                            src.batch.production.user.first_name + " " + src.batch.production.user.last_name + " (" + src.batch.production.user.login +")"));
                // Ignoring the navigation properties keeps DTO-to-entity mapping, including
                // Update's map onto a loaded entity, from touching related objects.
                cfg.CreateMap<PalletDTO, pallet>()
                    .Ignore(dest => dest.batch)
                    .Ignore(record => record.warehouse_shipment)
                    .Ignore(record => record.warehouse_move_destruction)
                    .Ignore(record => record.warehouse_destruction)
                    .Ignore(record => record.warehouse_return)
                    .Ignore(dest => dest.production);
                cfg.CreateMap<PalletFilterDTO, PalletFilter>();
                cfg.CreateMap<PalletDTO, DAL.Entities.UpdateObjects.PalletUpdateObject>();
            });

            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public int? Create(AbstractDTO aDto)
        {
            // Stays null when the serial is taken, so a null return means nothing was inserted.
            int? id = null;
            // aDto must be a PalletDTO; any other type leaves dto null and the serial lookup
            // throws.
            var dto = aDto as PalletDTO;
            var item = Database.Pallets.Find(new PalletFilter { serial = dto.serial });
            if (item == null || item.Count() == 0)
            {
                var i = mapper.Map<PalletDTO, pallet>(dto);
                Database.Pallets.Create(i);
                Database.Save();
                // Read only after Save, which commits the insert.
                id = i.id;
            }
            else
            {
                Util.log.Warn("Pallet with serial {0} already exists", dto.serial);
            }
            return id;
        }

        /// <summary>
        /// Explicit ISeriesService member that runs the same duplicate-checked insert but drops the
        /// returned id.
        /// </summary>
        void ISeriesService.Create(AbstractDTO dto) => Create(dto);

        public IEnumerable<AbstractDTO> GetByBatch(int batch_id) => Find(new PalletFilterDTO { batch_id = batch_id });

        public IEnumerable<AbstractDTO> GetByStatus(byte status) => Find(new PalletFilterDTO { status = status });

        public void Delete(int? id)
        {
            if (id != null)
            {
                Database.Pallets.Delete(id.Value);
                Database.Save();
            }
            else
                Util.log.Warn("Record id is not specified");
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            // skip and pageSize pass straight to the repository, which fills count.
            var f = mapper.Map<PalletFilterDTO, PalletFilter>(filter as PalletFilterDTO);
            var res = Database.Pallets.Find(f, out count, skip, pageSize);
            var cnt = res.Count();
            var l = mapper.Map<IEnumerable<pallet>, List<PalletDTO>>(res.ToList());
            return l;
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var f = mapper.Map<PalletFilterDTO, PalletFilter>(filter as PalletFilterDTO);
            var res = Database.Pallets.Find(f);
            return mapper.Map<IEnumerable<pallet>, List<PalletDTO>>(res.ToList());
        }

        public AbstractDTO Get(int? id)
        {
            // Returns null both for a null id and for an unknown id; each case logs a warning.
            AbstractDTO item = null;
            if (id != null)
            {
                var obj = Database.Pallets.Get(id.Value);
                if (obj != null)
                {
                    item = mapper.Map<pallet, PalletDTO>(obj);
                }
                else
                {
                    Util.log.Warn("Record with id {0} not found", id.Value);
                }
            }
            else
            {
                Util.log.Warn("Record id is not specified");
            }
            return item;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            var rec = Database.Pallets.GetAll();
            var res = rec.ToList();
            return mapper.Map<IEnumerable<pallet>, List<PalletDTO>>(res);
        }

        public long Count(IFilterDTO filter)
        {
            // A null filter is passed to the repository as null rather than mapped.
            if (filter == null)
                return Database.Pallets.Count(null);
            else
                return Database.Pallets.Count(mapper.Map<PalletFilterDTO, PalletFilter>(filter as PalletFilterDTO));
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as PalletDTO;
            var item = Database.Pallets.Get(dto.id);
            if (item != null)
            {
                // Copies the DTO's values onto the loaded entity instead of creating a new one, so
                // the ignored navigation properties keep their loaded values.
                item = mapper.Map<PalletDTO, pallet>(dto, item);
                Database.Pallets.Update(item);
                Database.Save();
            }
            else
            {
                Util.log.Warn("Record with id {0} not found", dto.id);
            }
        }

        public void CreateSeries(IEnumerable<AbstractDTO> lst)
        {
            // All DTOs are mapped to new entities and added in one call, then committed with a
            // single Save.
            Database.Pallets.AddRange(mapper.Map<IEnumerable<PalletDTO>, List<pallet>>(lst?.Cast<PalletDTO>()));
            Database.Save();
        }

        public void Update(IFilterDTO filterDto, AbstractDTO dto)
        {
            var filter = filterDto as PalletFilterDTO;
            var item = dto as PalletDTO;
            // Hands the repository the mapped filter and a PalletUpdateObject built from the DTO,
            // so the DTO's values are applied to the pallets the filter selects.
            Database.Pallets.Update(mapper.Map<PalletFilterDTO, PalletFilter>(filter), mapper.Map<PalletDTO, DAL.Entities.UpdateObjects.PalletUpdateObject>(item));
        }

        public void Update(IEnumerable<AbstractDTO> lst)
        {
            foreach (AbstractDTO t in lst)
                Database.Pallets.Update(mapper.Map<PalletDTO, pallet>(t as PalletDTO));
            Database.Save();
        }

        public void Delete(IFilterDTO filterDto)
        {
            // Deletes the pallets matching the mapped filter, then commits.
            Database.Pallets.Delete(mapper.Map<PalletFilterDTO, PalletFilter>(filterDto as PalletFilterDTO));
            Database.Save();
        }
    }
}
