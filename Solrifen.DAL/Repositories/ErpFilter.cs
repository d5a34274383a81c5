/*
 * Search criteria for ERP records; Any matches name or URL substrings.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
	public class ErpFilter:IFilter
	{
		public string Any { get; set; }
		public string Name { get; set; }
		public string Url { get; set; }
		public byte? Type { get; set; }
	}
}
