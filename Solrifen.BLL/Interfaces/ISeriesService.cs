/*
 * Contract for services that work on records in bulk. It covers create, update, read and delete by
 * id, by filter or by list, lookups by status and batch, counting and paged search.
 * Implementations are disposable.
 */
using Solrifen.BLL.DTO;
using System;
using System.Collections.Generic;

namespace Solrifen.BLL.Interfaces
{
    public interface ISeriesService : IDisposable
    {
        void Create(AbstractDTO dto);

        void CreateSeries(IEnumerable<AbstractDTO> lst);

        void Update(AbstractDTO dto);

        void Update(IFilterDTO filterDto, AbstractDTO dto);

        void Update(IEnumerable<AbstractDTO> lst);

        AbstractDTO Get(int? id);

        /// <summary>
        /// Status is a byte here, the same type as WrapperDTO.status.
        /// </summary>
        IEnumerable<AbstractDTO> GetByStatus(byte status);

        IEnumerable<AbstractDTO> GetByBatch(int batch_id);

        IEnumerable<AbstractDTO> GetAll();

        IEnumerable<AbstractDTO> Find(IFilterDTO filter);

        /// <summary>
        /// Paged overload: the total comes back through count, and skip and pageSize default to
        /// null.
        /// </summary>
        IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null);

        long Count(IFilterDTO filter = null);

        void Delete(IFilterDTO filterDto);

        void Delete(int? id);
    }
}
