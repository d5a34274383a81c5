/*
 * Carries a url fragment that FnsRepository uses to filter fns rows.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class FnsFilter : IFilter
    {
        public string Url { get; set; }
    }
}
