// Stands in for the Entity Framework 6 provider for MySQL (not served): turns the query, insert, update and
// delete command trees into MySQL SQL. Query constants are written inline (closure values arrive as parameters),
// insert/update/delete values all become parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using MySql.Data.MySqlClient;

namespace EntityFramework.MySql
{
    internal class MySqlSqlGenerator
    {
        // A column (Sql: its expression in the statement at hand, Name: its output name) or a record of them.
        private class Sym
        {
            public string Sql, Name;
            public List<KeyValuePair<string, Sym>> Members;

            public Sym Member(string name) => Members.First(m => m.Key == name).Value;

            public IEnumerable<Sym> Leaves() => Members == null ? new[] { this } : Members.SelectMany(m => m.Value.Leaves());

            public Sym Map(Func<Sym, string> sql) => Members == null ? new Sym { Sql = sql(this), Name = Name }
                : new Sym { Members = Members.Select(m => new KeyValuePair<string, Sym>(m.Key, m.Value.Map(sql))).ToList() };
        }

        // One SELECT being built; relational nodes merge into it while that keeps the meaning, else it is nested.
        private class Stmt
        {
            public string From, OrderBy, Limit, Offset;
            public List<string> Where = new List<string>(), GroupBy;
            public bool Distinct, Projected, IsJoin;
            public Sym Elem;

            public bool Bare => !Projected && Where.Count == 0 && GroupBy == null && OrderBy == null && Limit == null && Offset == null && !Distinct;

            public bool Limited => Limit != null || Offset != null || Distinct;

            public override string ToString() => "SELECT " + (Distinct ? "DISTINCT " : "")
                + string.Join(", ", Elem.Leaves().Select(l => l.Sql + " AS `" + l.Name + "`"))
                + (From == null ? "" : " FROM " + From)
                + (Where.Count > 0 ? " WHERE " + string.Join(" AND ", Where) : "")
                + (GroupBy?.Count > 0 ? " GROUP BY " + string.Join(", ", GroupBy) : "")
                + (OrderBy == null ? "" : " ORDER BY " + OrderBy)
                + (Limit != null || Offset != null ? " LIMIT " + (Limit ?? "18446744073709551615") : "")
                + (Offset == null ? "" : " OFFSET " + Offset);
        }

        private static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, " = " }, { DbExpressionKind.NotEquals, " <> " }, { DbExpressionKind.LessThan, " < " },
            { DbExpressionKind.GreaterThan, " > " }, { DbExpressionKind.LessThanOrEquals, " <= " }, { DbExpressionKind.GreaterThanOrEquals, " >= " },
            { DbExpressionKind.Plus, " + " }, { DbExpressionKind.Minus, " - " }, { DbExpressionKind.Multiply, " * " },
            { DbExpressionKind.Divide, " / " }, { DbExpressionKind.Modulo, " % " }, { DbExpressionKind.And, " AND " }, { DbExpressionKind.Or, " OR " },
        };

        // The canonical functions that the code's LINQ reaches; {0}, {1}... are the arguments.
        private static readonly Dictionary<string, string> Functions = new Dictionary<string, string>
        {
            { "Year", "YEAR({0})" }, { "Month", "MONTH({0})" }, { "Day", "DAY({0})" }, { "Hour", "HOUR({0})" },
            { "Contains", "(LOCATE({1}, {0}) > 0)" }, { "StartsWith", "(LEFT({0}, CHAR_LENGTH({1})) = {1})" },
            { "EndsWith", "(RIGHT({0}, CHAR_LENGTH({1})) = {1})" }, { "Trim", "TRIM({0})" }, { "Concat", "CONCAT({0}, {1})" },
        };

        private readonly MySqlCommand command;
        private readonly Dictionary<string, Sym> vars = new Dictionary<string, Sym>();
        private int aliases;
        private bool parameterizeConstants;

        public MySqlSqlGenerator(MySqlCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    foreach (var p in query.Parameters)
                        AddParameter(p.Key, p.Value, null);
                    return Rel(query.Query).ToString();
                case DbInsertCommandTree insert:
                {
                    var sets = Target(insert.Target, insert.SetClauses);
                    var sql = $"INSERT INTO {Table(insert.Target)} ({string.Join(", ", sets.Select(s => s.Key))}) VALUES ({string.Join(", ", sets.Select(s => s.Value))})";
                    // A key that the insert does not set is the AUTO_INCREMENT one.
                    var keys = ((DbScanExpression)insert.Target.Expression).Target.ElementType.KeyMembers
                        .Select(k => $"`{k.Name}` = " + (sets.FirstOrDefault(s => s.Key == $"`{k.Name}`").Value ?? "LAST_INSERT_ID()"));
                    return sql + Returning(insert.Target, insert.Returning, () => string.Join(" AND ", keys));
                }
                case DbUpdateCommandTree update:
                {
                    var sets = Target(update.Target, update.SetClauses);
                    return $"UPDATE {Table(update.Target)} SET {string.Join(", ", sets.Select(s => s.Key + " = " + s.Value))} WHERE {Sql(update.Predicate)}"
                        + Returning(update.Target, update.Returning, () => Sql(update.Predicate));
                }
                case DbDeleteCommandTree delete:
                    Target(delete.Target, new DbModificationClause[0]);
                    return $"DELETE FROM {Table(delete.Target)} WHERE {Sql(delete.Predicate)}";
                default:
                    throw new NotSupportedException("MySQL provider stand-in: " + tree.GetType().Name + " is not supported");
            }
        }

        // Binds the modified table's columns unqualified and gives the set clauses as column = parameter.
        private List<KeyValuePair<string, string>> Target(DbExpressionBinding target, IEnumerable<DbModificationClause> clauses)
        {
            parameterizeConstants = true;
            var set = ((DbScanExpression)target.Expression).Target;
            vars[target.VariableName] = new Sym { Members = set.ElementType.Members.OfType<EdmProperty>()
                .Select(p => new KeyValuePair<string, Sym>(p.Name, new Sym { Sql = $"`{p.Name}`", Name = p.Name })).ToList() };
            return clauses.Cast<DbSetClause>().Select(c => new KeyValuePair<string, string>(Sql(c.Property), Sql(c.Value))).ToList();
        }

        private string Returning(DbExpressionBinding target, DbExpression returning, Func<string> where)
            => returning == null ? "" : "; " + new Stmt { From = Table(target), Where = { where() }, Elem = Names(Flatten(returning, "C1")) };

        private static string Table(DbExpressionBinding target) => MySqlProviderServices.Table(((DbScanExpression)target.Expression).Target);

        private string AddParameter(string name, TypeUsage type, object value)
        {
            var parameter = new MySqlParameter(name, value ?? DBNull.Value);
            if (type.EdmType is PrimitiveType primitive)
                parameter.DbType = (DbType)Enum.Parse(typeof(DbType), primitive.PrimitiveTypeKind.ToString());
            command.Parameters.Add(parameter);
            return "@" + name;
        }

        private string Alias() => "`t" + ++aliases + "`";

        private Stmt Derived(string sql, Sym elem)
        {
            var alias = Alias();
            return new Stmt { From = "(" + sql + ") AS " + alias, Elem = elem.Map(l => alias + ".`" + l.Name + "`") };
        }

        // Gives every column of the record a distinct output name, keeping the first of each name as it is.
        private static Sym Names(Sym elem)
        {
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var leaf in elem.Leaves())
            {
                var name = leaf.Name ?? "C1";
                for (var i = 1; !used.Add(name); i++)
                    name = (leaf.Name ?? "C") + i;
                leaf.Name = name;
            }
            return elem;
        }

        private Stmt Input(DbExpression input, string variable, Func<Stmt, bool> nest)
        {
            var s = Rel(input);
            if (nest(s))
                s = Derived(s.ToString(), s.Elem);
            vars[variable] = s.Elem;
            return s;
        }

        private Stmt Operand(DbExpressionBinding binding) => Input(binding.Expression, binding.VariableName, s => !s.Bare);

        private static string Paren(Stmt s) => s.IsJoin ? "(" + s.From + ")" : s.From;

        private Stmt Joined(string from, IEnumerable<DbExpressionBinding> bindings)
            => new Stmt { From = from, IsJoin = true, Elem = Names(new Sym { Members = bindings.Select(b => new KeyValuePair<string, Sym>(b.VariableName, vars[b.VariableName])).ToList() }) };

        private string OrderBy(IEnumerable<DbSortClause> keys) => string.Join(", ", keys.Select(k => Sql(k.Expression) + (k.Ascending ? "" : " DESC")));

        private Stmt Rel(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                {
                    var alias = Alias();
                    return new Stmt { From = MySqlProviderServices.Table(scan.Target) + " AS " + alias, Elem = new Sym { Members = scan.Target.ElementType.Members.OfType<EdmProperty>()
                        .Select(p => new KeyValuePair<string, Sym>(p.Name, new Sym { Sql = alias + ".`" + p.Name + "`", Name = p.Name })).ToList() } };
                }
                case DbFilterExpression filter:
                {
                    var s = Input(filter.Input.Expression, filter.Input.VariableName, x => x.GroupBy != null || x.Limited);
                    s.Where.Add(Sql(filter.Predicate));
                    return s;
                }
                case DbProjectExpression project:
                {
                    var s = Input(project.Input.Expression, project.Input.VariableName, x => x.Distinct);
                    s.Elem = Names(Flatten(project.Projection, "C1"));
                    s.Projected = true;
                    return s;
                }
                case DbSortExpression sort:
                {
                    var s = Input(sort.Input.Expression, sort.Input.VariableName, x => x.Limited);
                    s.OrderBy = OrderBy(sort.SortOrder);
                    return s;
                }
                case DbSkipExpression skip:
                {
                    var s = Input(skip.Input.Expression, skip.Input.VariableName, x => x.Limited);
                    s.OrderBy = OrderBy(skip.SortOrder);
                    s.Offset = Sql(skip.Count);
                    return s;
                }
                case DbLimitExpression limit:
                {
                    var s = Rel(limit.Argument);
                    if (s.Limit != null || s.Distinct)
                        s = Derived(s.ToString(), s.Elem);
                    s.Limit = Sql(limit.Limit);
                    return s;
                }
                case DbDistinctExpression distinct:
                {
                    var s = Rel(distinct.Argument);
                    if (s.Limited)
                        s = Derived(s.ToString(), s.Elem);
                    s.Distinct = true;
                    return s;
                }
                case DbGroupByExpression group:
                {
                    var s = Input(group.Input.Expression, group.Input.VariableName, x => x.GroupBy != null || x.Limited);
                    vars[group.Input.GroupVariableName] = s.Elem;
                    s.GroupBy = group.Keys.Select(Sql).ToList();
                    var values = s.GroupBy.Concat(group.Aggregates.Cast<DbFunctionAggregate>().Select(a => (a.Function.Name == "Avg" ? "AVG" : a.Function.Name.Contains("Count") ? "COUNT" : a.Function.Name.ToUpperInvariant())
                        + "(" + (a.Distinct ? "DISTINCT " : "") + Sql(a.Arguments[0]) + ")")).ToList();
                    var row = (RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType;
                    s.Elem = Names(new Sym { Members = row.Properties.Select((p, i) => new KeyValuePair<string, Sym>(p.Name, new Sym { Sql = values[i], Name = p.Name })).ToList() });
                    s.Projected = true;
                    s.OrderBy = null;
                    return s;
                }
                case DbJoinExpression join:
                {
                    var left = Operand(join.Left);
                    var right = Operand(join.Right);
                    if (join.ExpressionKind == DbExpressionKind.FullOuterJoin)
                        throw new NotSupportedException("MySQL provider stand-in: MySQL has no FULL OUTER JOIN");
                    return Joined(left.From + (join.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : " LEFT OUTER JOIN ")
                        + Paren(right) + " ON " + Sql(join.JoinCondition), new[] { join.Left, join.Right });
                }
                case DbCrossJoinExpression cross:
                    return Joined(string.Join(" CROSS JOIN ", cross.Inputs.Select(i => Paren(Operand(i)))), cross.Inputs);
                case DbUnionAllExpression _:
                case DbIntersectExpression _:
                case DbExceptExpression _:
                {
                    var set = (DbBinaryExpression)e;
                    var left = Rel(set.Left);
                    var op = e is DbUnionAllExpression ? ") UNION ALL (" : e is DbIntersectExpression ? ") INTERSECT (" : ") EXCEPT (";
                    return Derived("(" + left + op + Rel(set.Right) + ")", left.Elem);
                }
                case DbNewInstanceExpression rows:
                    // Rows with no table behind them, such as the single row that a top-level Any() or Count() runs on.
                    return Derived(string.Join(" UNION ALL ", rows.Arguments.Select(a => new Stmt { Elem = Names(Flatten(a, "X")) })), Names(Flatten(rows.Arguments[0], "X")));
                default:
                    throw new NotSupportedException("MySQL provider stand-in: " + e.ExpressionKind + " is not supported");
            }
        }

        // The columns of a row-valued expression, or the one column of a scalar one.
        private Sym Flatten(DbExpression e, string name)
        {
            if (e is DbVariableReferenceExpression || e is DbPropertyExpression)
            {
                var sym = Resolve(e);
                return sym.Members == null ? new Sym { Sql = sym.Sql, Name = name ?? sym.Name } : sym.Map(l => l.Sql);
            }
            if (e is DbNewInstanceExpression instance && instance.ResultType.EdmType is RowType row)
                return new Sym { Members = row.Properties.Select((p, i) => new KeyValuePair<string, Sym>(p.Name, Flatten(instance.Arguments[i], p.Name))).ToList() };
            return new Sym { Sql = Sql(e), Name = name };
        }

        private Sym Resolve(DbExpression e) => e is DbVariableReferenceExpression v ? vars[v.VariableName]
            : e is DbPropertyExpression p ? Resolve(p.Instance).Member(p.Property.Name) : Flatten(e, null);

        private string Sql(DbExpression e)
        {
            switch (e)
            {
                case DbConstantExpression c:
                    return parameterizeConstants ? AddParameter("p" + command.Parameters.Count, c.ResultType, c.Value) : Literal(c.Value);
                case DbNullExpression _:
                    return "NULL";
                case DbParameterReferenceExpression p:
                    return "@" + p.ParameterName;
                case DbVariableReferenceExpression _:
                case DbPropertyExpression _:
                    return Resolve(e).Sql;
                case DbBinaryExpression b when Operators.ContainsKey(e.ExpressionKind):
                    return "(" + Sql(b.Left) + Operators[e.ExpressionKind] + Sql(b.Right) + ")";
                case DbArithmeticExpression a when a.Arguments.Count == 1:
                    return "(-" + Sql(a.Arguments[0]) + ")";
                case DbArithmeticExpression a:
                    var integer = e.ExpressionKind == DbExpressionKind.Divide && !(((PrimitiveType)e.ResultType.EdmType).PrimitiveTypeKind is var k
                        && (k == PrimitiveTypeKind.Decimal || k == PrimitiveTypeKind.Double || k == PrimitiveTypeKind.Single));
                    return "(" + Sql(a.Arguments[0]) + (integer ? " DIV " : Operators[e.ExpressionKind]) + Sql(a.Arguments[1]) + ")";
                case DbNotExpression not:
                    return "(NOT " + Sql(not.Argument) + ")";
                case DbIsNullExpression isNull:
                    return "(" + Sql(isNull.Argument) + " IS NULL)";
                case DbLikeExpression like:
                    return "(" + Sql(like.Argument) + " LIKE " + Sql(like.Pattern) + (like.Escape is DbNullExpression ? "" : " ESCAPE " + Sql(like.Escape)) + ")";
                case DbInExpression @in:
                    return "(" + Sql(@in.Item) + " IN (" + string.Join(", ", @in.List.Select(Sql)) + "))";
                case DbCaseExpression @case:
                    return "(CASE" + string.Concat(@case.When.Select((w, i) => " WHEN " + Sql(w) + " THEN " + Sql(@case.Then[i]))) + " ELSE " + Sql(@case.Else) + " END)";
                case DbCastExpression cast:
                    return "CAST(" + Sql(cast.Argument) + " AS " + CastType(cast.ResultType) + ")";
                // Only the canonical functions listed in Functions are translated here; any other,
                // such as ToUpper or Length, falls through to the default case and throws
                // NotSupportedException, whereas the MySQL provider translates those too.
                case DbFunctionExpression f when f.Function.NamespaceName == "Edm" && Functions.ContainsKey(f.Function.Name):
                    return string.Format(Functions[f.Function.Name], f.Arguments.Select(Sql).ToArray());
                case DbElementExpression element:
                    return "(" + Rel(element.Argument) + ")";
                case DbIsEmptyExpression isEmpty:
                    return "(NOT EXISTS (" + Rel(isEmpty.Argument) + "))";
                default:
                    throw new NotSupportedException("MySQL provider stand-in: " + e.ExpressionKind + (e is DbFunctionExpression fn ? " " + fn.Function.Name : "") + " is not supported");
            }
        }

        private static string CastType(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: case PrimitiveTypeKind.Int32: case PrimitiveTypeKind.Int64:
                    return "SIGNED";
                case PrimitiveTypeKind.Byte: return "UNSIGNED";
                case PrimitiveTypeKind.Decimal: return $"DECIMAL({type.Facets["Precision"].Value ?? 18},{type.Facets["Scale"].Value ?? 2})";
                case PrimitiveTypeKind.Double: case PrimitiveTypeKind.Single: return "DOUBLE";
                case PrimitiveTypeKind.DateTime: return "DATETIME(6)";
                case PrimitiveTypeKind.Binary: return "BINARY";
                default: return "CHAR";
            }
        }

        private static string Literal(object value)
        {
            switch (value)
            {
                case bool b: return b ? "1" : "0";
                case string s: return "'" + s.Replace("\\", "\\\\").Replace("'", "''") + "'";
                case DateTime d: return "CAST('" + d.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "' AS DATETIME(6))";
                case byte[] bytes: return "X'" + BitConverter.ToString(bytes).Replace("-", "") + "'";
                case Guid g: return "'" + g + "'";
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
