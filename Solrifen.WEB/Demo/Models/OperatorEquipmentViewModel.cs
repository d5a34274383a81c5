/*
 * Plain carrier for an equipment card on the operator screen: name, type and status texts with
 * colour, and the current order.
 */
namespace Solrifen.WEB.Demo.Models
{
	public class OperatorEquipmentViewModel
	{
		public int equipment_id { get; set; }
		public string name { get; set; }
		public string status_text { get; set; }
		public string status_color { get; set; }
		public string current_order { get; set; }
		public string current_order_status { get; set; }
		public string type_text { get; set; }
	}
}
