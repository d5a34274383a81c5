/*
 * Builds one shared MySQL test database and gives test classes helpers over it. DbFixture runs
 * once for the "db" collection: it drops the configured database, lets the first unit of work
 * recreate it, and seeds a role and a user whose ids it keeps in static fields. DbTest classes
 * join that collection, read those ids, open a fresh EFUnitOfWork for each service, and use
 * NewBatch and Crud to make rows and walk a service's whole life cycle.
 */
using System;
using System.Configuration;
using System.Linq;
using MySql.Data.MySqlClient;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Services;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Xunit;

namespace Data.Tests
{
    // Drops the test database; the first context then creates the schema through DbInitializer. Seeds a role and a user.
    public class DbFixture
    {
        public static readonly string Cs = ConfigurationManager.ConnectionStrings["SolrifenContext"].ConnectionString;
        /// <summary>
        /// Static so DbTest's static helpers can read them; they stay 0 until the fixture
        /// constructor has run.
        /// </summary>
        public static int RoleId, UserId;

        public DbFixture()
        {
            var b = new MySqlConnectionStringBuilder(Cs);
            var name = b.Database;
            // Opens at server level, since a connection naming the test database would fail once
            // that database no longer exists.
            b.Database = "";
            using (var c = new MySqlConnection(b.ConnectionString))
            {
                c.Open();
                new MySqlCommand("DROP DATABASE IF EXISTS `" + name + "`", c).ExecuteNonQuery();
            }
            System.Data.Entity.Database.SetInitializer(new DbInitializer());
            using (var u = new EFUnitOfWork(Cs))
            {
                var r = new role { role_name = "Оператор" };
                u.Roles.Create(r);
                u.Save();
                // The key the database gave the role, written back to the entity by Save.
                RoleId = r.role_id;
            }
            using (var s = new UserService(new EFUnitOfWork(Cs)))
            {
                s.CreateUser(new UserDTO { login = "op", password = "pw", role_id = RoleId, active = true, first_name = "Ivan", last_name = "Petrov" });
                UserId = s.GetUserByLogin("op").user_id;
            }
        }
    }

    /// <summary>
    /// xUnit builds one DbFixture for all classes in this collection and runs those classes one at
    /// a time.
    /// </summary>
    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture> { }

    [Collection("db")]
    public abstract class DbTest
    {
        protected static int UserId => DbFixture.UserId;

        protected static EFUnitOfWork Uow() => new EFUnitOfWork(DbFixture.Cs);

        // An order and its batch, as the site makes them: the batch takes the order's id.
        protected static int NewBatch(string serial, string gtin = "04600000000001")
        {
            int id;
            using (var s = new ProductionService(Uow()))
                id = s.Create(new ProductionDTO { user_id = UserId, create_date = DateTime.Now, product_gtin = gtin, product_name = "Med " + serial, sn_amount = 10 }).Value;
            using (var s = new BatchService(Uow()))
                return s.Create(new BatchDTO { batch_id = id, batch_serial = serial, user_id = UserId, create_date = DateTime.Now }).Value;
        }

        // The path every IService takes: create two, get, find by filter, a page (a sorts after b), count, update, delete.
        protected static void Crud<T>(Func<IUnitOfWork, IService> svc, T a, T b, IFilterDTO filter, Func<T, string> key, Action<T> change) where T : AbstractDTO
        {
            int? id;
            using (var s = svc(Uow()))
            {
                id = s.Create(a);
                // b is created too so that the filter matches two rows: the count of 2 and the
                // one-row page below rely on exactly these two.
                Assert.NotNull(s.Create(b));
            }
            using (var s = svc(Uow()))
            {
                var got = (T)s.Get(id);
                Assert.Equal(key(a), key(got));
                Assert.Contains(key(a), s.Find(filter).Cast<T>().Select(key));
                var page = s.Find(filter, out var count, 1, 1).Cast<T>().ToList();
                Assert.Equal(2, count);
                Assert.Equal(key(a), key(page.Single()));
                Assert.Equal(count, s.Count(filter));
                change(got);
                s.Update(got);
                using (var s2 = svc(Uow()))
                    Assert.Equal(key(got), key((T)s2.Get(id)));
                s.Delete(id);
            }
            using (var s = svc(Uow()))
                Assert.Null(s.Get(id));
        }
    }
}
