/*
 * Plain carrier for one equipment row in the production view: a numeric status with its text and
 * colour, and the current order's name and status.
 */
namespace Solrifen.WEB.Demo.Models
{
	public class ProductionEquipmentViewModel
	{
		public int equipment_id { get; set; }
		public string equipment_name { get; set; }
		public int equipment_status { get; set; }
		public string equipment_status_text { get; set; }
		public string equipment_status_color { get; set; }
		public string order_name { get; set; }
		public string order_status { get; set; }
	}
}
