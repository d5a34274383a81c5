using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Has no criteria: every repacked-package record matches.
    /// </summary>
    public class WarehouseRepack2packageFilter : IFilter
    {
    }
}
