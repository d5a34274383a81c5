// Stands in for the Entity Framework 6 provider for MySQL (not served): provider services on MySql.Data, with
// database creation from the store model (InnoDB, utf8mb4).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using MySql.Data.MySqlClient;

namespace EntityFramework.MySql
{
    public class MySqlProviderServices : DbProviderServices
    {
        public static readonly MySqlProviderServices Instance = new MySqlProviderServices();

        /// <summary>
        /// The token is always the fixed string "MySQL" and the connection is never opened, whereas
        /// the MySQL provider reads the server version from the connection to choose its manifest
        /// token.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "MySQL";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => MySqlProviderManifest.Instance;

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new MySqlCommand();
            command.CommandText = new MySqlSqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }

        // A database counts as existing once it holds tables, so an empty one made beforehand still gets the schema.
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            try
            {
                return Convert.ToInt64(Run(connection, commandTimeout, "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()", c => c.ExecuteScalar())) > 0;
            }
            catch (MySqlException e) when (UnknownDatabase(e))
            {
                return false;
            }
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var script = DbCreateDatabaseScript(null, storeItemCollection);
            try
            {
                Run(connection, commandTimeout, script, c => c.ExecuteNonQuery());
            }
            catch (MySqlException e) when (UnknownDatabase(e))
            {
                // A connection that never opened still carries its password, so the server can be reached without the database.
                var builder = new MySqlConnectionStringBuilder(connection.ConnectionString);
                var database = builder.Database;
                builder.Database = "";
                using (var server = new MySqlConnection(builder.ConnectionString))
                    Run(server, commandTimeout, $"CREATE DATABASE `{database}` CHARACTER SET utf8mb4; USE `{database}`; {script}", c => c.ExecuteNonQuery());
            }
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => Run(connection, commandTimeout, "DROP DATABASE `" + connection.Database + "`", c => c.ExecuteNonQuery());

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
            => string.Concat(Ddl(storeItemCollection.GetItems<EntityContainer>().Single()).Select(s => s + ";\n"));

        // 1049, unknown database; on opening, MySql.Data reports it inside an authentication error.
        private static bool UnknownDatabase(MySqlException e) => e.Number == 1049 || (e.InnerException as MySqlException)?.Number == 1049;

        // Runs sql on connection, opening and closing it if it was closed.
        private static object Run(DbConnection connection, int? commandTimeout, string sql, Func<DbCommand, object> run)
        {
            var open = connection.State != ConnectionState.Open;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.CommandTimeout = commandTimeout ?? command.CommandTimeout;
                if (open)
                    connection.Open();
                try
                {
                    return run(command);
                }
                finally
                {
                    if (open)
                        connection.Close();
                }
            }
        }

        private static IEnumerable<string> Ddl(EntityContainer container)
        {
            foreach (var set in container.BaseEntitySets.OfType<EntitySet>())
            {
                var columns = set.ElementType.Properties.Select(p => $"`{p.Name}` {ColumnType(p.TypeUsage)}{(p.Nullable ? " NULL" : " NOT NULL")}"
                    + (p.StoreGeneratedPattern == StoreGeneratedPattern.Identity ? " AUTO_INCREMENT" : ""));
                yield return $"CREATE TABLE {Table(set)} ({string.Join(", ", columns)}, PRIMARY KEY ({Columns(set.ElementType.KeyMembers)})) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4";
            }
            foreach (var set in container.BaseEntitySets.OfType<AssociationSet>())
            {
                var constraint = set.ElementType.Constraint;
                var name = ("FK_" + set.Name).Substring(0, Math.Min(64, set.Name.Length + 3));
                yield return $"ALTER TABLE {Table(set.AssociationSetEnds[constraint.ToRole.Name].EntitySet)} ADD CONSTRAINT `{name}` FOREIGN KEY ({Columns(constraint.ToProperties)}) "
                    + $"REFERENCES {Table(set.AssociationSetEnds[constraint.FromRole.Name].EntitySet)} ({Columns(constraint.FromProperties)})"
                    + (constraint.FromRole.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : "");
            }
        }

        internal static string Table(EntitySetBase set) => "`" + ((set as EntitySet)?.Table ?? set.Name) + "`";

        private static string Columns(IEnumerable<EdmMember> members) => string.Join(", ", members.Select(m => "`" + m.Name + "`"));

        private static string ColumnType(TypeUsage type)
        {
            switch (type.EdmType.Name)
            {
                case "bool": return "tinyint(1)";
                case "utinyint": return "tinyint unsigned";
                case "datetime": return "datetime(6)";
                case "varchar": return $"varchar({type.Facets["MaxLength"].Value})";
                case "decimal": return $"decimal({type.Facets["Precision"].Value},{type.Facets["Scale"].Value})";
                default: return type.EdmType.Name;
            }
        }
    }
}
