/*
 * Declares a generic data-access contract for entity type T. Callers fetch rows by id or all at
 * once, count or find them through an IFilter with optional paging, and create, update or delete
 * single items or every row a filter matches.
 */
namespace Solrifen.DAL.Interfaces
{
    using System.Collections.Generic;

    public interface IRepository<T> where T : class
    {
        IEnumerable<T> GetAll();
        T Get(int id);
        long Count(IFilter filter = null);
        IEnumerable<T> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null);
        IEnumerable<T> Find(IFilter filter);
        void Create(T item);
        void Update(T item);
        void Delete(int id);
        void Delete(IFilter filter);
        void AddRange(IEnumerable<object> lst);
        /// <summary>
        /// This bulk form applies the values in an IUpdateObject, such as WrapperUpdateObject, to
        /// the rows selected by the filter.
        /// </summary>
        void Update(IFilter filter, IUpdateObject uo);
    }
}
