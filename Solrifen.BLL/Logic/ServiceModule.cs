/*
 * Ninject module that binds IUnitOfWork to EFUnitOfWork. The connection string passed to the
 * constructor is handed to EFUnitOfWork as a string constructor argument when Ninject builds it.
 */
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Ninject.Modules;

namespace Solrifen.BLL.Logic
{
    public class ServiceModule : NinjectModule
    {
        private string connectionString;
        public ServiceModule(string connection)
        {
            connectionString = connection;
        }

        public override void Load()
        {
            Bind<IUnitOfWork>().To<EFUnitOfWork>().WithConstructorArgument<string>(connectionString);
        }
    }
}
