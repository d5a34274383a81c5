/*
 * Generic create, read, update and delete contract over AbstractDTO and IFilterDTO, with counting
 * and paged search. Results are typed AbstractDTO, so callers cast them to reach concrete fields.
 */
using Solrifen.BLL.DTO;
using System;
using System.Collections.Generic;

namespace Solrifen.BLL.Interfaces
{
    public interface IService : IDisposable
    {
        /// <summary>
        /// Returns a nullable int, so an implementation can report no id.
        /// </summary>
        int? Create(AbstractDTO aDto);

        void Update(AbstractDTO aDto);

        AbstractDTO Get(int? id);

        void Delete(int? id);

        void Delete(IFilterDTO filter);

        IEnumerable<AbstractDTO> GetAll();

        long Count(IFilterDTO filter = null);

        IEnumerable<AbstractDTO> Find(IFilterDTO filter,
                                      out long count,
                                      int? skip = null,
                                      int? pageSize = null);

        IEnumerable<AbstractDTO> Find(IFilterDTO filter);
    }
}
