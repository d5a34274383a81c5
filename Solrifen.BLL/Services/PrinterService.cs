/*
 * Maps printer records to PrinterDTO objects and back, and performs create, read, update, delete,
 * count and paged search through the unit of work's Printers repository. The constructor builds a
 * two-way AutoMapper configuration used by every method, and each write is followed by
 * Database.Save. Create catches all exceptions and reports failure as a null id, while the other
 * methods let exceptions propagate.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Log;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Solrifen.BLL.Services {
    public class PrinterService : IService, IDisposable {
        private IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public PrinterService(IUnitOfWork uow) {
            Database = uow;
            // ReverseMap gives both directions from one declaration, and
            // AssertConfigurationIsValid throws here if a destination member is unmapped.
            var config = new MapperConfiguration(cfg => {
                cfg.CreateMap<printer, PrinterDTO>().ReverseMap();
                cfg.CreateMap<PrinterFilter, PrinterFilterDTO>().ReverseMap();
            });
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public int? Create(AbstractDTO aDto) {
            int? id = null;
            // Any exception from mapping, the insert or Save is logged and swallowed, leaving id
            // null.
            try {
                var dto = aDto as PrinterDTO;
                var item = mapper.Map<PrinterDTO, printer>(dto);
                Database.Printers.Create(item);
                Database.Save();

                // Read after Save, which commits the insert.
                id = item.printer_id;
            } catch (Exception ex) {
                Util.log.Error(ex,"FAILED! Exception!");
            }
            return id;
        }

        public void Delete(int? id) {
            if (id != null) {
                Database.Printers.Delete(id.Value);
                Database.Save();
            } else
                Util.log.Warn("id is NULL");
        }

        public void Delete(IFilterDTO filter) {
            // Removes the printers matching the mapped filter, then commits.
            Database.Printers.Delete(mapper.Map<PrinterFilterDTO, PrinterFilter>(filter as PrinterFilterDTO));
            Database.Save();
        }

        public void Dispose() {
            Database.Dispose();
        }

        /// <summary>
        /// Paging values go straight to the repository, which fills count; results are listed
        /// before mapping.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip=null, int? pageSize=null) {
            var r = mapper.Map<PrinterFilterDTO, PrinterFilter>(filter as PrinterFilterDTO);
            var query = Database.Printers.Find(r, out count, skip, pageSize);
            var cnt = query.Count();
            var s = query.ToList();
            return mapper.Map<IEnumerable<printer>, List<PrinterDTO>>(s);
        }

        public AbstractDTO Get(int? id) {
            // Null for a null id or an unknown id, each logged as a warning.
            AbstractDTO item=null;
            if (id != null) {
                var obj = Database.Printers.Get(id.Value);
                if (obj != null) {
                    item = mapper.Map<printer, PrinterDTO>(obj);
                } else {
                    Util.log.Warn("Record with id {0} not found", id.Value);
                }
            } else {
                Util.log.Warn("id is NULL");
            }
            return item;
        }

        public IEnumerable<AbstractDTO> GetAll() {
            var rec = Database.Printers.GetAll();
            var res = rec.ToList();
            var lst = mapper.Map<IEnumerable<printer>, List<PrinterDTO>>(res);
            return lst;
        }

        public long Count(IFilterDTO filter) {
            // A null filter goes to the repository as null instead of being mapped.
            if (filter == null)
                return Database.Printers.Count(null);
            else
                return Database.Printers.Count(mapper.Map<PrinterFilterDTO, PrinterFilter>(filter as PrinterFilterDTO));
        }

        public void Update(AbstractDTO aDto) {
            var dto = aDto as PrinterDTO;
            // aDto must be a PrinterDTO; otherwise dto is null and reading printer_id throws.
            var item = Database.Printers.Get(dto.printer_id);
            if (item != null) {
                // Overwrites the loaded entity's members with the DTO's values before saving; a
                // missing record is logged as an error and nothing changes.
                mapper.Map(dto,item);
                Database.Printers.Update(item);
                Database.Save();
            } else {
                Util.log.Error("item is NULL");
            }
        }

        /// <summary>
        /// Unpaged search: the same filter mapping without counting or skipping.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter) {
            var r = mapper.Map<PrinterFilterDTO, PrinterFilter>(filter as PrinterFilterDTO);
            var s = Database.Printers.Find(r);
            var lst = mapper.Map<IEnumerable<printer>, List<PrinterDTO>>(s.ToList());
            return lst;
        }
    }
}
