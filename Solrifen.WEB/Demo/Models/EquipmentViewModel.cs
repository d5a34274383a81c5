/*
 * Carries one equipment entry for the edit form and lists. Name, type, address, port and the
 * on/off flag are edited. Status text, colour and the current order are display values set by the
 * caller.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Solrifen.WEB.Demo.Models
{
	public class EquipmentViewModel
	{
		public EquipmentViewModel()
		{
			// Articles starts empty so views can iterate it without a null check.
			Articles = new List<string>();
		}

		public List<string> Articles { get; set; }
		public int equipment_id { get; set; }

		[Display(Name = "Тип")]
		public byte equipment_type { get; set; }

		[Display(Name = "Название")]
		[Required(ErrorMessage = "Обязательное поле")]
		[StringLength(32, ErrorMessage = "Превышен лимит 32 символа")]
		public string equipment_name { get; set; }
		[Display(Name = "IP-адрес")]
		[Required(ErrorMessage = "Обязательное поле")]
		[RegularExpression(@"^(?:[0-9]{1,3}\.){3}[0-9]{1,3}$")]
		public string ip { get; set; }

		[Display(Name = "Порт")]
		[Required(ErrorMessage = "Обязательное поле")]
		public int port { get; set; }

		[Display(Name = "Включить")]
		public bool active { get; set; }

		[Display(Name = "Статус")]
		public string status_text { get; set; }
		public string status_color { get; set; }

		public string current_order { get; set; }
		public string current_order_status { get; set; }
	}
}
