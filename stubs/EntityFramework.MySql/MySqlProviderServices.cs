// Stands in for the Entity Framework 6 provider for MySQL (not served): provider services on MySql.Data, with
// database creation from the store model (InnoDB, utf8mb4).
using System;
using System.Collections.Generic;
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
            => Convert.ToInt64(OnServer(connection, commandTimeout, "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = @db", c => c.ExecuteScalar())) > 0;

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => OnServer(connection, commandTimeout, "CREATE DATABASE IF NOT EXISTS `{0}` CHARACTER SET utf8mb4; USE `{0}`; "
                + DbCreateDatabaseScript(null, storeItemCollection), c => c.ExecuteNonQuery());

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => OnServer(connection, commandTimeout, "DROP DATABASE IF EXISTS `{0}`", c => c.ExecuteNonQuery());

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
            => string.Concat(Ddl(storeItemCollection.GetItems<EntityContainer>().Single()).Select(s => s.Replace("{", "{{").Replace("}", "}}") + ";\n"));

        // Runs sql ({0} is the database name, @db its value) on the server of connection, outside that database.
        private static object OnServer(DbConnection connection, int? commandTimeout, string sql, Func<MySqlCommand, object> run)
        {
            var builder = new MySqlConnectionStringBuilder(connection.ConnectionString);
            var database = builder.Database;
            builder.Database = "";
            using (var server = new MySqlConnection(builder.ConnectionString))
            using (var command = new MySqlCommand(string.Format(sql, database), server))
            {
                command.Parameters.AddWithValue("@db", database);
                command.CommandTimeout = commandTimeout ?? command.CommandTimeout;
                server.Open();
                return run(command);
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
