/*
 * Entity Framework configuration whose constructor registers a MySQL batch runner, so batch update
 * and delete extensions emit MySQL commands.
 */
using EntityFramework.Batch;
using EntityFramework.Extensions;
using System.Data.Entity;

namespace Solrifen.DAL.Entities
{
    public class DbContextConfiguration : DbConfiguration
    {
        #region ctor

        public DbContextConfiguration()
        {
			
			EntityFramework.Locator.Current.Register<IBatchRunner>(() => new MySqlBatchRunner());
			
        }

        #endregion
    }
}
