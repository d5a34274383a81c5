/*
 * Handles warehouse sample records for the service layer: it converts WarehouseSamplesDTO objects
 * to warehouse_samples entities and back, and passes each operation to the WarehouseSamples
 * repository of the Database unit of work. The constructor builds a single mapper whose maps
 * flatten batch, product and user details into DTOs while keeping navigation properties out of
 * writes. Writes map the DTO, change the repository and call Save; reads map entities or lists of
 * entities to DTOs. Missing ids and records are logged as warnings, not thrown, and Dispose
 * releases the unit of work.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using System.Linq;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Entities;
using Solrifen.Extensions;
using Solrifen.Log;
using Solrifen.DAL.Repositories;
using Solrifen.BLL.Logic;

namespace Solrifen.BLL.Services
{
    public class WarehouseSamplesService : IService
    {
        public WarehouseSamplesService(IUnitOfWork uow)
        {
            Database = uow;

            var config = new MapperConfiguration(cfg => {
                // DTO to entity ignores the batch and sn navigation properties, so writes copy
                // only the sample's own fields; the reverse map fills batch_serial, product_name
                // and product_gtin from the sample's batch and that batch's production.
                cfg.CreateMap<WarehouseSamplesDTO, warehouse_samples>()
                    .Ignore(dest => dest.batch)
                    .Ignore(dest => dest.sn)
                .PreserveReferences()
                .ReverseMap()
                .ForMember(d => d.batch_serial, opt => opt.MapFrom(src => src.batch.batch_serial))
                .ForMember(d => d.product_name, opt => opt.MapFrom( src => src.batch.production.product_name))
                .ForMember(d => d.product_gtin, opt => opt.MapFrom(src => src.batch.production.product_gtin))
                .PreserveReferences();

                // The shared warehouse and batch maps from AutoMappingHelper join this same
                // configuration and mapper.
                AutoMappingHelper.WarehouseCreateMap(cfg);
                AutoMappingHelper.BatchCreateMap(cfg);

                // User details reach DTOs with role_name taken from the user's role and the
                // password member left unset.
                cfg.CreateMap<user, UserDTO>()
                .ForMember(d => d.role_name, opt => opt.MapFrom(src => src.role.role_name))
                .Ignore(d => d.password);

                // Serial numbers are flattened from batch.production: for a production user with
                // first name F, last name L and login x, user_name becomes "F L (x)". The reverse
                // map ignores warehouse_samples and batch, so a SnDTO never writes those
                // navigation properties.
                cfg.CreateMap<sn, SnDTO>()
                .ForMember(dst => dst.product_gtin, opt => opt.MapFrom(src => src.batch.production.product_gtin))
                .ForMember(d => d.product_name, opt => opt.MapFrom(src => src.batch.production.product_name))
                .ForMember(dst => dst.product_shelf_life, opt => opt.MapFrom(src => src.batch.production.product_shelf_life))
                .ForMember(dst => dst.batch_serial, opt => opt.MapFrom(src => src.batch.batch_serial))
                .ForMember(d => d.user_name, opt => opt.MapFrom(src => src.batch.production.user.first_name + " " + src.batch.production.user.last_name +
                                                                      " (" + src.batch.production.user.login + ")"))
                                                             .ReverseMap()
                .Ignore(d => d.warehouse_samples)
                .Ignore(d => d.batch);
                cfg.CreateMap<WarehouseSamplesFilterDTO, WarehouseSamplesFilter>();
            });

            // Throws during construction if any destination member in these maps is neither mapped
            // nor ignored.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// The filter defaults to null, which counts every sample; any other filter is taken as a
        /// WarehouseSamplesFilterDTO and converted to the DAL filter before counting.
        /// </summary>
        public long Count(IFilterDTO filter = null)
        {
            if (filter == null)
            {
                return Database.WarehouseSamples.Count();
            }
            else
            {
                return Database.WarehouseSamples.Count(mapper.Map<WarehouseSamplesFilterDTO, WarehouseSamplesFilter>(filter as WarehouseSamplesFilterDTO));
            }
            
        }
        /// <summary>
        /// aDto is expected to be a WarehouseSamplesDTO; the new entity's id is read after Save and
        /// returned.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            var movements_sample = aDto as WarehouseSamplesDTO;
            var ds = mapper.Map<WarehouseSamplesDTO, warehouse_samples>(movements_sample);
            Database.WarehouseSamples.Create(ds);
            Database.Save();
            return ds.id;
        }
        /// <summary>
        /// Deleting by filter is not offered and always throws NotSupportedException.
        /// </summary>
        public void Delete(IFilterDTO filter)
        {
            throw new NotSupportedException();
        }

        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.WarehouseSamples.Delete(id.Value);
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
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            IFilter dalfilter = mapper.Map<WarehouseSamplesFilterDTO, WarehouseSamplesFilter>(filter as WarehouseSamplesFilterDTO);
            var ds = Database.WarehouseSamples.Find(dalfilter);
            return mapper.Map<IEnumerable<warehouse_samples>, List<WarehouseSamplesDTO>>(ds.ToList());
        }
        /// <summary>
        /// Paging values pass straight to the repository, which also sets count; the page is
        /// materialised with ToList before mapping.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter dalfilter = mapper.Map<WarehouseSamplesFilterDTO, WarehouseSamplesFilter>(filter as WarehouseSamplesFilterDTO);
            var ds = Database.WarehouseSamples.Find(dalfilter, out count, skip, pageSize);
            var cnt = ds.Count();
            return mapper.Map<IEnumerable<warehouse_samples>, List<WarehouseSamplesDTO>>(ds.ToList());
        }
        /// <summary>
        /// Returns null, with a warning, when id is null or no sample has that id.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO post = null;
            if (id.HasValue)
            {
                var obj = Database.WarehouseSamples.Get(id.Value);
                if (obj != null)
                {
                    post = mapper.Map<warehouse_samples, WarehouseSamplesDTO>(obj);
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
            return post;
        }
        public IEnumerable<AbstractDTO> GetAll()
        {
            var posts = Database.WarehouseSamples.GetAll().ToList();
            return mapper.Map<IEnumerable<warehouse_samples>, List<WarehouseSamplesDTO>>(posts);
        }
        /// <summary>
        /// The DTO is copied onto the loaded entity, so its batch and sn stay as loaded because the
        /// map ignores them; an unknown id only logs a warning and saves nothing.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            var warsample = aDto as WarehouseSamplesDTO;
            var post = Database.WarehouseSamples.Get(warsample.id);
            if (post != null)
            {
                mapper.Map(warsample, post);
                Database.WarehouseSamples.Update(post);
                Database.Save();
            }
            else
            {
                Util.log.Warn("Запись с id = {0} не найдена", warsample.id);
            }
        }
        public IUnitOfWork Database { get; set; }
        private IMapper mapper;
    }
}
