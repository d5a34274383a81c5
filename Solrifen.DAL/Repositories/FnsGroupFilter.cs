/*
 * An IFilter with no criteria, so group queries built from it cover every group.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class FnsGroupFilter : IFilter
    {
        public FnsGroupFilter()
        {
        }
    }
}
