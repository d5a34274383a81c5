/*
 * Registers AutoMapper maps that turn business-layer DTOs for SN, wrapper, case and pallet records
 * into the web demo's PackageViewModel and ChildViewModel. Each public method takes the
 * configuration expression its caller passes in and adds one CreateMap with its member rules. None
 * of them keeps any state, so a map exists only if its method is called while a mapper
 * configuration is being built. Numeric type codes are written as constants rather than read from
 * the DTO: the child maps pair 0 with PackageType.eType.Packet, 1 with Wrapper and 2 with Case,
 * and the package maps use 3 for pallets. Seven pairs of methods register the same source and
 * destination types with the same rules under different names.
 */
using AutoMapper;
using Solrifen.BLL.Logic;
using Solrifen.WEB.Demo.Models;
using System.Web;

namespace Solrifen.WEB.Demo.Util.Helpers
{
    /// <summary>
    /// Holds no fields, so which maps exist depends only on which of these methods the caller
    /// invokes on the configuration expression.
    /// </summary>
    public static class AutoMappingViewHelper
    {
        /// <summary>
        /// SN => Package配置
        /// </summary>
        public static void Packet2PackageViewModel(IMapperConfigurationExpression cfg)
        {
            // An SN record becomes a package row with type 0, size fixed at 1 and child_amount 0,
            // whatever the DTO holds. package_url and child_type_text are handed to Ignore, and so
            // is child_type, whereas the wrapper and pallet maps give child_type a constant. Other
            // destination members are left to AutoMapper's name matching against SnDTO.
            cfg.CreateMap<BLL.DTO.SnDTO, PackageViewModel>()
                .Ignore(r => r.package_url)
                .Ignore(r => r.child_type_text)
                .Ignore(r => r.child_type)
                .ForMember(d => d.type, opt => opt.MapFrom(src => 0))
                .ForMember(d => d.size, opt => opt.MapFrom(src => 1))
                .ForMember(d => d.child_amount, opt => opt.MapFrom(src => 0))
                ;

        }

        /// <summary>
        ///  Wrapper => Package 配置
        /// </summary>
        public static void Wrapper2PackageViewModel(IMapperConfigurationExpression cfg)
        {
            // A wrapper row gets type 1 and child_type 0, which is the same code the SN maps emit
            // as their type. size and child_amount get no rule here, so they come from name
            // matching against WrapperDTO.
            cfg.CreateMap<BLL.DTO.WrapperDTO, PackageViewModel>()
               .Ignore(r => r.package_url)
               .Ignore(r => r.child_type_text)
               .ForMember(d => d.child_type, opt => opt.MapFrom(src => 0))
               .ForMember(d => d.type, opt => opt.MapFrom(src => 1))
               ;

        }

        /// <summary>
        ///  Case => Package 配置
        /// </summary>
        public static void Case2PackageViewModel(IMapperConfigurationExpression cfg)
        {
            // A case row gets type 2. Unlike the wrapper and pallet maps, this map gives
            // child_type no constant, so child_type is filled only if name matching finds a source
            // for it on CaseDTO.
            cfg.CreateMap<BLL.DTO.CaseDTO, PackageViewModel>()
              .Ignore(r => r.package_url)
              .Ignore(r => r.child_type_text)
              .ForMember(d => d.type, opt => opt.MapFrom(src => 2))
              ;
        }

        /// <summary>
        ///   Pallet => Package 配置
        /// </summary>
        public static void Pallet2PackageViewModel(IMapperConfigurationExpression cfg)
        {
            // A pallet row gets type 3 and child_type 2, the code the case maps emit as their
            // type. For example, any PalletDTO maps to type 3 and child_type 2, with package_url
            // and child_type_text handed to Ignore.
            cfg.CreateMap<BLL.DTO.PalletDTO, PackageViewModel>()
             .Ignore(r => r.package_url)
             .Ignore(r => r.child_type_text)
             .ForMember(d => d.child_type, opt => opt.MapFrom(src => 2))
             .ForMember(d => d.type, opt => opt.MapFrom(src => 3))
             ;
        }

        /// <summary>
        /// Packet => Child
        /// </summary>
        public static void Packet2ChildViewModel(IMapperConfigurationExpression cfg)
        {
            // Each SN becomes a ChildViewModel with id and serial copied, type 0, type_text taken
            // from PackageType.Description(Packet) regardless of the DTO, and child_amount 0.
            // status is copied and also passed to PackageStatus.Description and
            // PackageStatus.TableColor, so the text and the colour are computed at mapping time
            // from the same status value.
            cfg.CreateMap<BLL.DTO.SnDTO, ChildViewModel>()
                .ForMember(d => d.id, opt => opt.MapFrom(src => src.id))
                .ForMember(d => d.serial, opt => opt.MapFrom(src => src.serial))
                .ForMember(d => d.type, opt => opt.MapFrom(src => 0))
                .ForMember(d => d.type_text, opt => opt.MapFrom(src => PackageType.Description(PackageType.eType.Packet)))
                .ForMember(d => d.status, opt => opt.MapFrom(src => src.status))
                .ForMember(d => d.status_text, opt => opt.MapFrom(src => PackageStatus.Description(src.status)))
                .ForMember(d => d.status_color, opt => opt.MapFrom(src => PackageStatus.TableColor(src.status)))
                .ForMember(d => d.child_amount, opt => opt.MapFrom(src => 0));
        }

        /// <summary>
        /// Wrapper => Child
        /// </summary>
        public static void Wrapper2ChildViewModel(IMapperConfigurationExpression cfg)
        {
            // Uses the same rules as the SN child map, but with type 1 and the Wrapper
            // description. child_amount gets no constant here and is left to name matching on
            // WrapperDTO.
            cfg.CreateMap<BLL.DTO.WrapperDTO, ChildViewModel>()
                .ForMember(d => d.id, opt => opt.MapFrom(src => src.id))
                .ForMember(d => d.serial, opt => opt.MapFrom(src => src.serial))
                .ForMember(d => d.type, opt => opt.MapFrom(src => 1))
                .ForMember(d => d.type_text, opt => opt.MapFrom(src => PackageType.Description(PackageType.eType.Wrapper)))
                .ForMember(d => d.status, opt => opt.MapFrom(src => src.status))
                .ForMember(d => d.status_text, opt => opt.MapFrom(src => PackageStatus.Description(src.status)))
                .ForMember(d => d.status_color, opt => opt.MapFrom(src => PackageStatus.TableColor(src.status)))
                ;
        }

        /// <summary>
        /// Case => Child
        /// </summary>
        public static void Case2ChildViewModel(IMapperConfigurationExpression cfg)
        {
            // Mirrors the wrapper child map with type 2 and the Case description. This class has
            // no pallet child map, so it cannot map a PalletDTO to a ChildViewModel.
            cfg.CreateMap<BLL.DTO.CaseDTO, ChildViewModel>()
                 .ForMember(d => d.id, opt => opt.MapFrom(src => src.id))
                .ForMember(d => d.serial, opt => opt.MapFrom(src => src.serial))
                .ForMember(d => d.type, opt => opt.MapFrom(src => 2))
                .ForMember(d => d.type_text, opt => opt.MapFrom(src => PackageType.Description(PackageType.eType.Case)))
                .ForMember(d => d.status, opt => opt.MapFrom(src => src.status))
                .ForMember(d => d.status_text, opt => opt.MapFrom(src => PackageStatus.Description(src.status)))
                .ForMember(d => d.status_color, opt => opt.MapFrom(src => PackageStatus.TableColor(src.status)))
                ;
        }

        /// <summary>
        /// Wrapper
        /// </summary>
        public static void WrapperCreateMap(IMapperConfigurationExpression cfg)
        {
            // Registers the same WrapperDTO to PackageViewModel rules as Wrapper2PackageViewModel:
            // type 1 and child_type 0, with package_url and child_type_text handed to Ignore.
            cfg.CreateMap<BLL.DTO.WrapperDTO, PackageViewModel>()
                .Ignore(r => r.package_url)
                .Ignore(r => r.child_type_text)
                .ForMember(d => d.child_type, opt => opt.MapFrom(src => 0))
                .ForMember(d => d.type, opt => opt.MapFrom(src => 1))
                ;
        }

        /// <summary>
        /// Case
        /// </summary>
        public static void CaseCreateMap(IMapperConfigurationExpression cfg)
        {
            // Registers the same CaseDTO to PackageViewModel rules as Case2PackageViewModel: only
            // type is fixed, at 2.
            cfg.CreateMap<BLL.DTO.CaseDTO, PackageViewModel>()
              .Ignore(r => r.package_url)
              .Ignore(r => r.child_type_text)
              .ForMember(d => d.type, opt => opt.MapFrom(src => 2))
              ;
        }

        /// <summary>
        /// Pallet
        /// </summary>
        public static void PalletCreateMap(IMapperConfigurationExpression cfg)
        {
            // Registers the same PalletDTO to PackageViewModel rules as Pallet2PackageViewModel:
            // type 3 and child_type 2.
            cfg.CreateMap<BLL.DTO.PalletDTO, PackageViewModel>()
             .Ignore(r => r.package_url)
             .Ignore(r => r.child_type_text)
             .ForMember(d => d.child_type, opt => opt.MapFrom(src => 2))
             .ForMember(d => d.type, opt => opt.MapFrom(src => 3))
             ;
        }

        /// <summary>
        /// Packaging
        /// </summary>
        public static void PackageCreateMap(IMapperConfigurationExpression cfg)
        {
            // Registers the same SnDTO to PackageViewModel rules as Packet2PackageViewModel: type
            // 0, size 1, child_amount 0, and child_type handed to Ignore along with the other two
            // members.
            cfg.CreateMap<BLL.DTO.SnDTO, PackageViewModel>()
                .Ignore(r => r.package_url)
                .Ignore(r => r.child_type_text)
                .Ignore(r => r.child_type)
                .ForMember(d => d.type, opt => opt.MapFrom(src => 0))
                .ForMember(d => d.size, opt => opt.MapFrom(src => 1))
                .ForMember(d => d.child_amount, opt => opt.MapFrom(src => 0))
                ;
        }

        /// <summary>
        /// Packet to Child
        /// </summary>
        public static void Packet2ChildCreateMap(IMapperConfigurationExpression cfg)
        {
            // Registers the same SnDTO to ChildViewModel rules as Packet2ChildViewModel, including
            // the fixed child_amount of 0.
            cfg.CreateMap<BLL.DTO.SnDTO, ChildViewModel>()
                .ForMember(d => d.id, opt => opt.MapFrom(src => src.id))
                .ForMember(d => d.serial, opt => opt.MapFrom(src => src.serial))
                .ForMember(d => d.type, opt => opt.MapFrom(src => 0))
                .ForMember(d => d.type_text, opt => opt.MapFrom(src => PackageType.Description(PackageType.eType.Packet)))
                .ForMember(d => d.status, opt => opt.MapFrom(src => src.status))
                .ForMember(d => d.status_text, opt => opt.MapFrom(src => PackageStatus.Description(src.status)))
                .ForMember(d => d.status_color, opt => opt.MapFrom(src => PackageStatus.TableColor(src.status)))
                .ForMember(d => d.child_amount, opt => opt.MapFrom(src => 0))
                ;
        }

        /// <summary>
        /// Wrapper to Child
        /// </summary>
        public static void Wrapper2ChildCreateMap(IMapperConfigurationExpression cfg)
        {
            // Registers the same WrapperDTO to ChildViewModel rules as Wrapper2ChildViewModel:
            // type 1, with the status text and colour derived from status.
            cfg.CreateMap<BLL.DTO.WrapperDTO, ChildViewModel>()
                .ForMember(d => d.id, opt => opt.MapFrom(src => src.id))
                .ForMember(d => d.serial, opt => opt.MapFrom(src => src.serial))
                .ForMember(d => d.type, opt => opt.MapFrom(src => 1))
                .ForMember(d => d.type_text, opt => opt.MapFrom(src => PackageType.Description(PackageType.eType.Wrapper)))
                .ForMember(d => d.status, opt => opt.MapFrom(src => src.status))
                .ForMember(d => d.status_text, opt => opt.MapFrom(src => PackageStatus.Description(src.status)))
                .ForMember(d => d.status_color, opt => opt.MapFrom(src => PackageStatus.TableColor(src.status)))
                ;
        }

        /// <summary>
        /// Case to Child
        /// </summary>
        public static void Case2ChildCreateMap(IMapperConfigurationExpression cfg)
        {
            // Registers the same CaseDTO to ChildViewModel rules as Case2ChildViewModel: type 2
            // with the Case description.
            cfg.CreateMap<BLL.DTO.CaseDTO, ChildViewModel>()
                 .ForMember(d => d.id, opt => opt.MapFrom(src => src.id))
                .ForMember(d => d.serial, opt => opt.MapFrom(src => src.serial))
                .ForMember(d => d.type, opt => opt.MapFrom(src => 2))
                .ForMember(d => d.type_text, opt => opt.MapFrom(src => PackageType.Description(PackageType.eType.Case)))
                .ForMember(d => d.status, opt => opt.MapFrom(src => src.status))
                .ForMember(d => d.status_text, opt => opt.MapFrom(src => PackageStatus.Description(src.status)))
                .ForMember(d => d.status_color, opt => opt.MapFrom(src => PackageStatus.TableColor(src.status)))
                ;
        }

        /// <summary>
        /// FnsDocument
        /// </summary>
        public static void FnsDocumentCreateMap(IMapperConfigurationExpression cfg)
        {
        }

    }
}
