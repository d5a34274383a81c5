// Stands in for the EntityFramework.Extended library (not served): its MySQL runner, one set-based DELETE or
// UPDATE joined to the query's own SELECT, every value a parameter, run on the context's store connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;

namespace EntityFramework.Batch
{
    public class MySqlBatchRunner : IBatchRunner
    {
        public int Delete<TEntity>(ObjectContext objectContext, EntitySet entitySet, ObjectQuery<TEntity> query) where TEntity : class
        {
            return Execute(objectContext, entitySet, query, null);
        }

        public int Update<TEntity>(ObjectContext objectContext, EntitySet entitySet, ObjectQuery<TEntity> query, Expression<Func<TEntity, TEntity>> updateExpression) where TEntity : class
        {
            var init = updateExpression.Body as MemberInitExpression;
            if (init == null)
                throw new ArgumentException("The update expression must be of type MemberInitExpression.", nameof(updateExpression));
            // Each assigned value is computed once, client-side, by compiling its expression
            // alone, so a value that reads the row, such as t.Count + 1, throws here; the
            // library's runner turns such expressions into SQL instead.
            return Execute(objectContext, entitySet, query, init.Bindings.Cast<MemberAssignment>()
                .ToDictionary(b => b.Member.Name, b => Expression.Lambda(b.Expression).Compile().DynamicInvoke()));
        }

        // values == null deletes the rows; otherwise it maps property names to the values they are set to.
        private static int Execute<TEntity>(ObjectContext objectContext, EntitySet entitySet, ObjectQuery<TEntity> query, Dictionary<string, object> values)
        {
            var fragment = objectContext.MetadataWorkspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single()
                .EntitySetMappings.Single(m => m.EntitySet.Name == entitySet.Name).EntityTypeMappings.Single().Fragments.Single();
            var columns = fragment.PropertyMappings.OfType<ScalarPropertyMapping>().ToDictionary(p => p.Property.Name, p => p.Column.Name);
            var table = "`" + (fragment.StoreEntitySet.Table ?? fragment.StoreEntitySet.Name) + "`";
            // the inner SELECT names its columns after the table's
            var join = string.Join(" AND ", fragment.StoreEntitySet.ElementType.KeyMembers.Select(k => $"j0.`{k.Name}` = j1.`{k.Name}`"));
            var select = query.ToTraceString();

            var entityConnection = (EntityConnection)objectContext.Connection;
            var connection = entityConnection.StoreConnection;
            using (var command = connection.CreateCommand())
            {
                foreach (var p in query.Parameters)
                    AddParameter(command, "@" + p.Name, p.Value);
                if (values == null)
                    command.CommandText = $"DELETE j0 FROM {table} AS j0 INNER JOIN ({select}) AS j1 ON ({join})";
                else
                {
                    var sets = values.Select((v, i) => $"j0.`{columns[v.Key]}` = " + AddParameter(command, "@batch" + i, v.Value));
                    command.CommandText = $"UPDATE {table} AS j0 INNER JOIN ({select}) AS j1 ON ({join}) SET {string.Join(", ", sets)}";
                }
                if (objectContext.CommandTimeout.HasValue)
                    command.CommandTimeout = objectContext.CommandTimeout.Value;
                command.Transaction = entityConnection.CurrentTransaction?.StoreTransaction;

                var open = connection.State != ConnectionState.Open;
                if (open)
                    connection.Open();
                try
                {
                    return command.ExecuteNonQuery();
                }
                finally
                {
                    if (open)
                        connection.Close();
                }
            }
        }

        private static string AddParameter(IDbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
            return name;
        }
    }
}
