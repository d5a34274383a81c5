/*
 * Carries optional, mostly nullable filter values, a status list, sort flags and a direction for
 * an IFilter consumer, and has no logic of its own.
 */
using System.Collections.Generic;
using Solrifen.DAL.Interfaces;


/*
 *  Фильтр к файлам ФНС
*/


namespace Solrifen.DAL.Repositories
{
	public class FnsFileFilter : IFilter
	{
		public int? fns_document_id { get; set; }
		public string file { get; set; }
		public int? status { get; set; }


		public bool? sort_by_status { get; set; }
		public bool? sort_by_name { get; set; }
		public string direction { get; set; }
		public List<int> status_list { get; set; }
	}
}
