// Stands in for the MySQL EF6 provider's connection factory: a context given a whole connection string
// (not "name=...") gets a MySqlConnection; registered as defaultConnectionFactory in the config files.
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using MySql.Data.MySqlClient;

namespace EntityFramework.MySql
{
    public class MySqlConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString) => new MySqlConnection(nameOrConnectionString);
    }
}
