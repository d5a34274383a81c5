/*
 * Numeric ids for the four user roles, held as readonly static ints.
 */
namespace Solrifen.WEB.Demo.Services
{
    public class UserRoles
    {
        public static readonly int Admin = 1;
        public static readonly int Operator = 2;
        public static readonly int Analyst = 3;
        public static readonly int Storekeeper = 4;
    }
}
