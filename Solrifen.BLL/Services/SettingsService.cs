/*
 * Treats the application settings as a single record. Get maps the first stored row to a
 * SettingsDTO. If the table is empty, it passes a new record with empty company fields to the
 * repository's Create and returns that record. Update maps the DTO to a fresh settings entity and
 * hands it to the repository's Update.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Linq;

namespace Solrifen.BLL.Services
{
	public class SettingsService: ISettingsService, IDisposable
	{
		private IUnitOfWork Database { get; }

		private readonly IMapper mapper;

		public SettingsService(IUnitOfWork uow)
		{
			Database = uow;
			var config = new MapperConfiguration(cfg =>
			{
				cfg.CreateMap<settings, SettingsDTO>();

				cfg.CreateMap<SettingsDTO, settings>();

			});
			config.AssertConfigurationIsValid();
			mapper = config.CreateMapper();
		}

		public SettingsDTO Get()
		{
			var settsn = Database.Settings.GetAll().ToList();
			SettingsDTO settings;
			if (settsn.Any())
				settings = mapper.Map<SettingsDTO>(settsn[0]);
			else
			{
				settings = new SettingsDTO
				{
					company_address = "",
					company_id = "",
					company_inn = "",
					company_name = "",
				};
				Database.Settings.Create(mapper.Map<Solrifen.DAL.Entities.settings>(settings));
			}
			return settings;
		}

		public void Update(SettingsDTO dto)
		{
			Database.Settings.Update(mapper.Map<settings>(dto));
		}

		public void Dispose()
		{
			Database.Dispose();
		}
	}
}
