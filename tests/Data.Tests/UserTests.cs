/*
 * Walks UserService through create, lookup, password check, update and delete against the shared
 * database, using the role DbFixture seeded.
 */
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using Solrifen.BLL.Services;
using Xunit;

namespace Data.Tests
{
    public class UserTests : DbTest
    {
        [Fact]
        public void UsersAndRoles()
        {
            using (var s = new UserService(Uow()))
            {
                s.CreateUser(new UserDTO { login = "anna", password = "secret", role_id = DbFixture.RoleId, active = true, last_name = "Smith" });
                // A second user with the same login is refused with ValidationException.
                Assert.Throws<ValidationException>(() => s.CreateUser(new UserDTO { login = "anna", password = "x", role_id = DbFixture.RoleId }));
            }
            UserDTO anna;
            using (var s = new UserService(Uow()))
            {
                anna = s.GetUserByLogin("anna");
                Assert.Equal("Оператор", anna.role_name);
                Assert.False(string.IsNullOrEmpty(anna.password));
                // The stored password is set and differs from the plain one, while ValidateUser
                // still accepts the plain one.
                Assert.NotEqual("secret", anna.password);
                Assert.True(s.ValidateUser("anna", "secret"));
                Assert.False(s.ValidateUser("anna", "wrong"));
                Assert.Null(s.GetUserByLogin("nobody"));
                Assert.Contains(s.GetUsersByRole(DbFixture.RoleId), x => x.login == "anna");
                anna.password = "changed";
            }
            using (var s = new UserService(Uow()))
                s.UpdateUser(anna);
            using (var s = new UserService(Uow()))
            {
                Assert.True(s.ValidateUser("anna", "changed"));
                s.DeleteUser(s.GetUserByLogin("anna").user_id);
                Assert.Null(s.GetUserByLogin("anna"));
            }
            using (var s = new RoleService(Uow()))
                Assert.Equal(DbFixture.RoleId, s.GetByName("Оператор").role_id);
        }
    }
}
