/*
 * Creates the SolrifenContext database only when it is absent; Seed adds no rows.
 */
using System.Data.Entity;
namespace Solrifen.DAL.Entities
{
    public class DbInitializer : CreateDatabaseIfNotExists<SolrifenContext>
    {
        protected override void Seed(SolrifenContext db)
        {
        }
    }
}
