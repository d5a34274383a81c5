/*
 * Filter criteria for equipment queries; EquipmentRepository applies only one criterion, picked by
 * precedence.
 */
using System.Collections.Generic;
using Solrifen.DAL.Interfaces;


namespace Solrifen.DAL.Repositories
{
	public class EquipmentFilter:IFilter
	{
		public  List<int> IDs;
		public string Any { get; set; }
		public bool? Active { get; set; }
		public string Ip { get; set; }

		public int? Port { get; set; }
	}
}
