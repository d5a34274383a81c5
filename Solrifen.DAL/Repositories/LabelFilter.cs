/*
 * Carries a label name used to narrow label lookups.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class LabelFilter : IFilter
    {
        public string name { get; set; }
    }
}
