/*
 * Reports whether a line is connected and the name and status of its current order.
 */
namespace Solrifen.WEB.Demo.Models
{
	public class LineStatusViewModel
	{
		public bool IsConnected { get; set; }
		public string OrderName { get; set; }
		public int? OrderStatus { get; set; }
		public string OrderStatusText { get; set; }
	}
}
