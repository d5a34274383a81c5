/*
 * Carries nullable event query criteria, where null leaves a criterion unset. It also holds
 * boolean sort flags and a direction string that pick ordering, while date stays plain text.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
	public class EventFilter: IFilter
	{
		public string date { get; set; }
		public int? source_type { get; set; }

		public int? source_id { get; set; }
		public string description { get; set; }
		public byte? event_type { get; set; }
		public int? user_id { get; set; }

		public bool? sort_by_date { get; set; }
		public bool? sort_by_source_type { get; set; }
		public bool? sort_by_event_type { get; set; }
		public bool? sort_by_description { get; set; }

		public bool? sort_by_user { get; set; }

		public string direction { get; set; }
	}
}
