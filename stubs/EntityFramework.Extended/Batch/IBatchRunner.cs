// Stands in for the EntityFramework.Extended library (not served): the runner that executes bulk statements.
using System;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Linq.Expressions;

namespace EntityFramework.Batch
{
    public interface IBatchRunner
    {
        int Delete<TEntity>(ObjectContext objectContext, EntitySet entitySet, ObjectQuery<TEntity> query) where TEntity : class;

        int Update<TEntity>(ObjectContext objectContext, EntitySet entitySet, ObjectQuery<TEntity> query, Expression<Func<TEntity, TEntity>> updateExpression) where TEntity : class;
    }
}
