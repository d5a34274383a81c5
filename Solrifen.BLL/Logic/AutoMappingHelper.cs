/*
 * Registers AutoMapper maps between the data-layer entity types and the business-layer DTOs for
 * warehouses, batches, repacks, counterparties, packs, users and destruction moves. Each static
 * method adds its maps to the configuration expression it is given, so all of them must run while
 * that configuration is being built and before a mapper is created from it. Most pairs are
 * declared in one direction and extended with ReverseMap, so members configured after ReverseMap
 * apply only to the opposite direction.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Repositories;
using Solrifen.Extensions;

namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// класс расширения
    /// </summary>
    public static class AutoMappingHelper
    {
        /// <summary>
        /// маппинг для сущности склада
        /// </summary>
        /// <param name="cfg"></param>
        public static void WarehouseCreateMap(IMapperConfigurationExpression cfg)
        {
            // From DTO to entity, the user reference and every listed warehouse operation
            // collection go through the Ignore extension, so the DTO never fills them. In the
            // reverse direction user_name joins the user's first and last names with a space, so
            // first "A" and last "B" give "A B". A null user gives an empty string.
            cfg.CreateMap<WarehouseDTO, warehouse>()
                .Ignore(record => record.user).Ignore(record => record.warehouse_shipment).Ignore(record => record.warehouse_waste).Ignore(record => record.warehouse_repack)
                .Ignore(record => record.warehouse_samples).Ignore(record => record.warehouse_unpack).Ignore(record => record.warehouse_pack).Ignore(record => record.warehouse_relabeling).Ignore(record => record.warehouse_withdrawal)
                .Ignore(record => record.warehouse_move_destruction).Ignore(record => record.warehouse_destruction).Ignore(record => record.warehouse_return)
                .ReverseMap()                       
                .ForMember(d => d.user_name, opt => opt.MapFrom(src => ((src.user != null) ? (src.user.first_name + " " + src.user.last_name ) : "")));
        }

        /// <summary>
        /// маппинг для сущности партии
        /// </summary>
        /// <param name="cfg"></param>
        public static void BatchCreateMap(IMapperConfigurationExpression cfg)
        {
            // Flattens the related production's id, GTIN, name, serial-number amount and finish
            // date onto the DTO. user_name adds the login in brackets, so "A", "B" and "ab" give
            // "A B (ab)". Unlike the warehouse map, there is no null check on user. Going back to
            // the entity, every navigation reference and collection is ignored.
            cfg.CreateMap<batch, BatchDTO>()
                .ForMember(d => d.production_id, opt => opt.MapFrom(src => src.production.id))
                .ForMember(d => d.product_gtin, opt => opt.MapFrom(src => src.production.product_gtin))
                .ForMember(d => d.product_name, opt => opt.MapFrom(src => src.production.product_name))
                .ForMember(d => d.sn_amount, opt => opt.MapFrom(src => src.production.sn_amount))
                .ForMember(d => d.production_finish_date, opt => opt.MapFrom(src => src.production.finish_date))
                .ForMember(d => d.user_name, opt => opt.MapFrom(src =>  src.user.first_name + " " + src.user.last_name + " (" + src.user.login + ")" ))
                .ReverseMap()     
                .Ignore(dest => dest.production).Ignore(dest => dest.sn).Ignore(dest => dest.user).Ignore(dest => dest.@case).Ignore(dest => dest.wrapper)
                .Ignore(dest => dest.warehouse_samples).Ignore(dest => dest.warehouse_repack).Ignore(dest => dest.warehouse_waste).Ignore(dest => dest.warehouse_unpack)
                .Ignore(dest => dest.warehouse_shipment2batch).Ignore(dest => dest.pallet);
        }

        /// <summary>
        /// маппинг для сущности упаковки этикеток
        /// </summary>
        /// <param name="cfg"></param>
        public static void RepackCreateMap(IMapperConfigurationExpression cfg)
        {
            // The child collection has a different name on each side, so it is mapped explicitly
            // in both directions. PreserveReferences makes AutoMapper reuse objects it has already
            // mapped, so a parent and child that point at each other are not mapped over and over.
            cfg.CreateMap<WarehouseRepackDTO, warehouse_repack>()
                .ForMember(d => d.warehouse_repack2package, opt => opt.MapFrom(src => src.repack2package))
                .Ignore(dest => dest.batch).PreserveReferences()
                .ReverseMap()
                .ForMember(d => d.repack2package, opt => opt.MapFrom(src => src.warehouse_repack2package))
                .PreserveReferences();

            // The child's back-reference to its parent repack is ignored when mapping from the
            // DTO, so the parent is linked only through the parent's collection.
            cfg.CreateMap<WarehouseRepack2packageDTO, warehouse_repack2package>()
                .Ignore(dest => dest.warehouse_repack).PreserveReferences()
                .ReverseMap()
                .PreserveReferences();
        }

        /// <summary>
        /// маппинг для сущности контрагента
        /// </summary>
        /// <param name="cfg"></param>
        public static void CounterpartyCreateMap(IMapperConfigurationExpression cfg)
        {
            // No member configuration, so only members whose names match on both types are mapped,
            // in both directions.
            cfg.CreateMap<CounterpartyDTO, counterparty>().ReverseMap();
            // Maps the counterparty filter DTO onto the repository filter type, and back.
            cfg.CreateMap<CounterpartyFilterDTO, CounterpartyFilter>().ReverseMap();
        }

        /// <summary>
        /// маппинг для сущности упаковки
        /// </summary>
        /// <param name="cfg"></param>
        public static void WarehousePackCreateMap(IMapperConfigurationExpression cfg)
        {
            // The batch navigation is ignored from DTO to entity, so only the pack's own values
            // are copied.
            cfg.CreateMap<WarehousePackDTO, warehouse_pack>()
                .Ignore(dest => dest.batch).PreserveReferences()
                .ReverseMap()
                .PreserveReferences();
        }

        /// <summary>
        /// маппинг для сущности пользователя
        /// </summary>
        /// <param name="cfg"></param>
        public static void UserCreateMap(IMapperConfigurationExpression cfg)
        {
            // All of the user's relations are ignored, so mapping a DTO never builds role,
            // membership or related collections.
            cfg.CreateMap<UserDTO, user>()
                .Ignore (d=>d.batch)
                .Ignore (d=>d.production)
                .Ignore (d=>d.fns_document)
                .Ignore (d=>d.role)
                .Ignore (d=>d.membership)
                .Ignore (d=>d.fns_group)
                .Ignore (d=>d.fns_user)
                .Ignore (d=>d.warehouse);
            // A separate map is declared here instead of ReverseMap. It pulls role_name from the
            // related role and password from the related membership.
            cfg.CreateMap <user,UserDTO>()
                .ForMember(dest => dest.role_name, opt => opt.MapFrom(src => src.role.role_name))
                .ForMember(dest => dest.password, opt => opt.MapFrom(src => src.membership.password));
        }

        /// <summary>
        /// маппинг для сущности уничтожение продукции из записи забракования или уборки
        /// </summary>
        /// <param name="cfg"></param>
        public static void MoveDestructionCreateMap(IMapperConfigurationExpression cfg)
        {
            // Destruction items are mapped in both directions between items and
            // warehouse_move_destruction2item. Links to serials, cases, wrappers, pallets and the
            // destruction record are ignored from the DTO.
            cfg.CreateMap<WarehouseMoveDestructionDTO, warehouse_move_destruction>()
                .Ignore(x => x.sn).Ignore(x => x.@case).Ignore(x => x.wrapper).Ignore(x => x.pallet).Ignore(x => x.warehouse_destruction)
                .ForMember(d => d.warehouse_move_destruction2item, opt => opt.MapFrom(src => src.items)).PreserveReferences()
                .ReverseMap()
                .ForMember(d => d.items, opt => opt.MapFrom(src => src.warehouse_move_destruction2item)).PreserveReferences();

            // Maps one way only: filter DTO to repository filter.
            cfg.CreateMap<WarehouseMoveDestructionFilterDTO, WarehouseMoveDestructionFilter>();

            // Each item ignores its parent back-reference, which is set through the parent's
            // collection instead.
            cfg.CreateMap<WarehouseMoveDestruction2itemDTO, warehouse_move_destruction2item>().Ignore(x => x.warehouse_move_destruction).PreserveReferences()
                .ReverseMap().PreserveReferences();
        }

    }

}
