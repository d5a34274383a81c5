/*
 * Exposes a static entry point to the business services, all of which need a connection string set
 * once through SetConnectionString before any other call. Each service is built lazily on first
 * use with its own unit of work from Context, then kept for the rest of the process. Serial-number
 * counts walk down the packing hierarchy: pallets sum their cases, cases sum their wrappers or
 * report their own child count, and wrappers report their child count directly. Productions are
 * created and looked up by an order name made of the document name plus a timestamp suffix.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Services;
using Solrifen.Common.Enums;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Log;

namespace Solrifen.BLL.ServiceWorkers
{
	public static class ServiceWorker
	{
		/// <summary>
		/// Each service is created on first access and cached in its backing field, so later calls
		/// share one instance and one unit of work.
		/// </summary>
		private static ProductionService    ProductionService    => productionService    ?? (productionService    = new ProductionService(Context));
		private static BatchService         BatchService         => batchService         ?? (batchService         = new BatchService(Context));
		private static EquipmentService     EquipmentService     => equipmentService     ?? (equipmentService     = new EquipmentService(Context));
		private static UserService          UserService          => userService          ?? (userService          = new UserService(Context));
		private static CaseService          CaseService          => caseService          ?? (caseService          = new CaseService(Context));
		private static WrapperService       WrapperService       => wrapperService       ?? (wrapperService       = new WrapperService(Context));
		private static SettingsService      SettingsService      => settingsService      ?? (settingsService      = new SettingsService(Context));
		/// <summary>
		/// Builds a new EFUnitOfWork on every read, so each lazily created service gets its own;
		/// throws if SetConnectionString has not yet stored a non-blank value.
		/// </summary>
		private static IUnitOfWork           Context
		{ 
			get
			{
				if (string.IsNullOrWhiteSpace(connectionString))
				{
					throw new Exception("BLL ServiceWorker exception. Connection has to be specified before using this class methods");
				}
				return new EFUnitOfWork(connectionString);
			}
		}
		
		private static ProductionService productionService;
		private static SettingsService settingsService;
		private static UserService userService;
		private static CaseService caseService;
		private static WrapperService wrapperService;
		private static BatchService batchService;
		private static EquipmentService equipmentService;

		private static string connectionString;

		private static int GetSnAmountInWrapper(WrapperDTO dto)
		{
			return dto.child_amount;
		}
		/// <summary>
		/// Child type 0 means the case holds serial numbers directly; type 1 means it holds
		/// wrappers, whose counts are summed. Any other type, or a child_amount of zero or less,
		/// yields 0.
		/// </summary>
		private static int GetSnAmountInCase(CaseDTO dto)
		{
			int snAmount = 0;
			if (dto.child_amount > 0)
			{
				switch (dto.child_type)
				{
					case 0:
						snAmount = dto.child_amount;
						break;
					case 1:
						WrapperService.Find(new WrapperFilterDTO
								{
									parent_id = dto.id
								})
							.ToList()
							.ForEach(x =>
							{
								snAmount += GetSnAmountInWrapper(x as WrapperDTO);
							});
						break;
				}
			}
			return snAmount;
		}
		/// <summary>
		/// Sums the cases whose parent_id is this pallet. A pallet with child_amount of zero or
		/// less gives 0 without querying.
		/// </summary>
		private static int GetSnAmountInPallet(PalletDTO dto)
		{
			int snAmount = 0;
			if (dto.child_amount > 0)
			{
				CaseService.Find(new CaseFilterDTO
						{
							parent_id = dto.id
						})
					.ToList()
					.ForEach(x =>
					{
						snAmount += GetSnAmountInCase(x as CaseDTO);
					});
			}
			return snAmount;
		}

		/// <summary>
		/// Only the first non-blank value is kept; later calls are ignored, so the connection
		/// cannot be switched once set. A blank argument leaves it unset.
		/// </summary>
		public static void SetConnectionString(string connection)
		{
			if (string.IsNullOrWhiteSpace(connectionString))
				connectionString = connection;
		}
		public static bool CheckUser(string login, string password)
		{
			return UserService.ValidateUser(login, password);
		}
		public static bool TryFindUser(string login, string password, out UserDTO userDto)
		{
			var result = false;
			userDto = null;
			// The user is looked up only after the credentials pass; First throws if no user has
			// that login.
			if (UserService.ValidateUser(login, password))
			{
				userDto = (UserDTO)UserService.Find(new UserFilterDTO()
				                                    {
					                                    login = login
				                                    })
				                              .First();
				result = true;
			}

			return result;
		}
		public static bool TryFindProduction(int id, out ProductionDTO productionDto)
		{
			productionDto = ProductionService.Get(id) as ProductionDTO;

			return productionDto != null;
		}
		public static bool TryFindBatch(int id, out BatchDTO batchDto)
		{
			batchDto = BatchService.Get(id) as BatchDTO;

			return batchDto != null;
		}
		public static bool TryFindEquipment(int id, out EquipmentDTO equipmentDto)
		{
			equipmentDto = EquipmentService.Get(id) as EquipmentDTO;

			return equipmentDto != null;
		}
		public static bool TryFindProduction(string documentName, DateTime documentDate, out ProductionDTO productionDto)
		{
			productionDto = null;
			// Builds the same name CreateProduction stores, since "_yyyy-MM-dd_HH-mm-ss" equals
			// "_" plus "yyyy-MM-dd_HH-mm-ss", so a production made from a document can be found
			// again by its name and date.
			var orderName = documentName + documentDate.ToString("_yyyy-MM-dd_HH-mm-ss");
			var productionFilterDto = new ProductionFilterDTO()
			{
				order_name = orderName
			};
			var result = FindProductions(productionFilterDto);
			// FindProductions yields null when the service result is not a List<ProductionDTO>,
			// and that case is treated as not found.
			if (result != null)
			{
				if (result.Count > 0)
				{
					productionDto = result[0];
				}
			}
			return productionDto != null;
		}
		public static List<ProductionDTO> FindProductions(ProductionFilterDTO filter)
		{
			return ProductionService.Find(filter) as List<ProductionDTO>;
		}
		public static int? CreateProduction(UserDTO userDto, string orderName, DateTime orderDate, string gtin, string medicine, DateTime expiryDate, int quantity, string series,
											 string counterpartyName = null, string counterpartyId = null, string counterpartyAddress = null, string counterpartyInn = null, string counterpartyKpp = null)
		{
			var settings = SettingsService.Get();
			var expiryDateFormat = DateFormatConverter.FormatToString(settings.expiry_date_format);
			// A missing counterparty name marks the order as internal; any name, even empty, marks
			// it external.
			var customer = counterpartyName == null ? Logic.OrderType.eType.Internal : Logic.OrderType.eType.External;
			var prodDto = new ProductionDTO
			{
				product_gtin = gtin,
				create_date = DateTime.Now,

				user_id = userDto.user_id,
				user_name = userDto.last_name,
				user_login = userDto.login,
				product_name = medicine,
				sn_amount = quantity,
				series_name = series.Trim(),
				from_erp = true,
				order_type = (byte)customer,
				order_name = orderName + "_" + orderDate.ToString("yyyy-MM-dd_HH-mm-ss"),
				product_expiry_date = expiryDate.ToString(expiryDateFormat),
				customer_name = counterpartyName,
				customer_identifier = counterpartyId,
				customer_address = counterpartyAddress,
				customer_inn = counterpartyInn,
				customer_kpp = counterpartyKpp,
				sn_prefix = settings.sn_prefix,
				sn_postfix = settings.sn_postfix,

				alphabet = settings.alphabet,
				letters = settings.letters,
				batch_serial_prefix = settings.batch_serial_prefix,
				batch_serial_length = settings.batch_serial_length
			};

			return ProductionService.Create(prodDto);
		}
		public static void RemoveProduction(int id)
		{
			ProductionService.Delete(id);
		}
		public static int GetSnAmount(AbstractDTO dto)
		{
			// Checked here as well because a cached service can be used without reading Context
			// again, and a plain SnDTO never reaches a service.
			if (string.IsNullOrWhiteSpace(connectionString))
			{
				throw new Exception("Service worker exception, Connection string not specified");
			}
			var result = 0;
			if (dto is PalletDTO)
			{
				result = GetSnAmountInPallet(dto as PalletDTO);
			}
			else if (dto is CaseDTO)
			{
				result = GetSnAmountInCase(dto as CaseDTO);
			}
			else if (dto is WrapperDTO)
			{
				result = GetSnAmountInWrapper(dto as WrapperDTO);
			}
			else if (dto is SnDTO)
			{
				// A single serial number counts as one; any type not matched above counts as zero.
				result = 1;

			}
			return result;
		}
	}
}
