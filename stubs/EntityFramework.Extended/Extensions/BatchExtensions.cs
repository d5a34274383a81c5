// Stands in for the EntityFramework.Extended library (not served): bulk Update and Delete of the rows a query
// selects, run at once as one statement by the registered IBatchRunner, outside SaveChanges.
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using EntityFramework.Batch;

namespace EntityFramework.Extensions
{
    public static class BatchExtensions
    {
        public static int Delete<TEntity>(this IQueryable<TEntity> source) where TEntity : class
        {
            var query = ToObjectQuery(source);
            return Locator.Current.Resolve<IBatchRunner>().Delete(query.Context, query.Context.CreateObjectSet<TEntity>().EntitySet, query);
        }

        public static int Update<TEntity>(this IQueryable<TEntity> source, Expression<Func<TEntity, TEntity>> updateExpression) where TEntity : class
        {
            var query = ToObjectQuery(source);
            return Locator.Current.Resolve<IBatchRunner>().Update(query.Context, query.Context.CreateObjectSet<TEntity>().EntitySet, query, updateExpression);
        }

        // A DbContext query (DbQuery or DbSet) keeps its ObjectQuery behind the internal InternalQuery property.
        private static ObjectQuery<TEntity> ToObjectQuery<TEntity>(IQueryable<TEntity> source)
        {
            if (source is ObjectQuery<TEntity> objectQuery)
                return objectQuery;
            var internalQuery = source.GetType().GetProperty("InternalQuery", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(source);
            return (ObjectQuery<TEntity>)internalQuery.GetType().GetProperty("ObjectQuery").GetValue(internalQuery);
        }
    }
}
