/*
 * Holds one filter and sort order for the pack, unpack and repack repositories, which differ only
 * in the selectors their constructors pass. Each criterion that is set is written as a test on a
 * plain value and then joined to its selector by the Where helper, which places the selector
 * inside the test. The result is one lambda over the record that LINQ to Entities can turn into
 * SQL. Sorting is by the date selector or by the id selector.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Common part of the pack, unpack and repack repositories, whose records share their columns
    /// and their filter; the date is that of the parent warehouse record.
    /// </summary>
    public abstract class WarehousePackageRepository<T> : RepositoryBase<T> where T : class
    {
        /// <summary>
        /// Selectors are kept as expression trees, not delegates, so the database can run them.
        /// </summary>
        private Expression<Func<T, DateTime>> date;
        private Expression<Func<T, string>> serial;
        private Expression<Func<T, int?>> packageId, packageType, id;

        /// <summary>
        /// The subclasses shown all pass s.warehouse.date, so a date filter or sort goes through
        /// the parent warehouse row.
        /// </summary>
        protected WarehousePackageRepository(SolrifenContext context, DbSet<T> set, Expression<Func<T, DateTime>> date, Expression<Func<T, string>> serial,
            Expression<Func<T, int?>> packageId, Expression<Func<T, int?>> packageType, Expression<Func<T, int?>> id) : base(context, set)
        {
            this.date = date;
            this.serial = serial;
            this.packageId = packageId;
            this.packageType = packageType;
            this.id = id;
        }

        protected override IQueryable<T> ApplyFilter(IQueryable<T> query, IFilter filter)
        {
            // WarehouseUnpackFilter and WarehouseRepackFilter derive from WarehousePackFilter, so
            // they pass this cast too.
            var f = filter as WarehousePackFilter;
            if (!string.IsNullOrEmpty(f.date))
            {
                // The range is half-open, [day, next), so any time on that day matches and
                // midnight of the next day does not.
                var day = Day(f.date, out var next);
                query = Where(query, date, d => d >= day && d < next);
            }
            if (!string.IsNullOrEmpty(f.serial))
                query = f.serial_strict ? Where(query, serial, s => s == f.serial) : Where(query, serial, s => s.Contains(f.serial));
            if (f.package_id != null) query = Where(query, packageId, v => v == f.package_id);
            if (f.package_type != null) query = Where(query, packageType, v => v == f.package_type);
            return query;
        }

        protected override IOrderedQueryable<T> ApplySortOrder(IQueryable<T> query, IFilter filter)
        {
            var f = filter as WarehousePackFilter;
            // Only two keys are possible: date when sort_by_date is set, otherwise id.
            return f.sort_by_date ? Sort(query, date, f.direction_asc) : Sort(query, id, f.direction_asc);
        }

        /// <summary>
        /// Applies test to the member that member selects, as one predicate on the record.
        /// </summary>
        private static IQueryable<T> Where<TValue>(IQueryable<T> query, Expression<Func<T, TValue>> member, Expression<Func<TValue, bool>> test)
        {
            // Example: member s => s.warehouse.date and test d => d >= day && d < next give
            // s.warehouse.date >= day && s.warehouse.date < next.
            var body = new Replace { From = test.Parameters[0], To = member.Body }.Visit(test.Body);
            // The lambda reuses the selector's own parameter, so the s inside the new body stays
            // bound.
            return query.Where(Expression.Lambda<Func<T, bool>>(body, member.Parameters));
        }

        /// <summary>
        /// Swaps one parameter for an expression; the base visitor copies every other node.
        /// </summary>
        private class Replace : ExpressionVisitor
        {
            public ParameterExpression From;
            public Expression To;

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Nodes are compared by reference, so only the test's parameter is replaced, and
                // captured values such as day stay as they are.
                return node == From ? To : node;
            }
        }
    }
}
