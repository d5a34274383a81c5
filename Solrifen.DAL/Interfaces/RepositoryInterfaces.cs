/*
 * Repository support types: an empty update-object class, an empty filter interface, and a sort
 * description that pairs a property selector with a direction.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Solrifen.DAL.Entities;

namespace Solrifen.DAL.Interfaces
{
    public class IUpdateObject
    {
    }

    public interface IFilter
    {
    }

    /// <summary>
    /// Sorting type
    /// </summary>
    public class SortExpression<TEntity> where TEntity : class
    {
        /// <summary>
        /// Stores both arguments as given. sortBy selects the key as object, so a value-type key
        /// such as an int is boxed inside the expression.
        /// </summary>
        public SortExpression(Expression<Func<TEntity, object>> sortBy, ListSortDirection sortDirection)
        {
            this.SortBy = sortBy;
            this.SortDirection = sortDirection;
        }

        public Expression<Func<TEntity, object>> SortBy { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }
}
