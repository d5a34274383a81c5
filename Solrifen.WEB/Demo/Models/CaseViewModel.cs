/*
 * Holds one case for display: its own identifiers and status, links to warehouse operations, the
 * batch, product and creator shown with it, its nesting (parent, child type, amount, capacity) and
 * the tables linked to it. Status and child type are stored as numbers. The PackageStatus and
 * PackageType helpers turn them into text and colour each time those properties are read, so the
 * output always follows the last value assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Demo.Models
{
    public class CaseViewModel
    {
		/// <summary>
		/// Created empty by the constructor, so views can enumerate it without a null check unless
		/// it is reassigned.
		/// </summary>
		public List<LinkedTableViewModel> linkedTables;

		[Display(Name = "Дата")]
		public DateTime create_date { get; set; }

		public int id { get; set; }

	    public int? warehouse_shipment_id { get; set; }

	    public int? warehouse_withdrawal_id { get; set; }

		public int? warehouse_move_destruction_id { get; set; }

		public int? warehouse_return_id { get; set; }

		public int? warehouse_destruction_id { get; set; }

		public int batch_id { get; set; }

		public int? production_id { get; set; }

		[Display(Name = "Серийный номер")]
		public string serial { get; set; }

		public int status { get; set; }

		[Display(Name = "Серия")]
		public string batch_serial { get; set; }

		[Display(Name = "GTIN")]
		public string product_gtin { get; set; }

		[Display(Name = "Номенклатура")]
		public string product_name { get; set; }

		[Display(Name = "ТНВЭД")]
		public string product_tnved { get; set; }

		[Display(Name = "Создал")]
		public string user_name { get; set; }

		public string company_code { get; set; }

        public int level { get; set; }

		public string image { get; set; }

		public byte child_type { get; set; }

		[Display(Name = "Количество")]
		public int child_amount { get; set; }

		[Display(Name = "Вместимость")]
		public int size { get; set; }

		public int? parent_id { get; set; }

		[Display(Name = "Тип вложений")]
		public string child_type_text { get { return PackageType.Description(child_type); } }

		/// <summary>
		/// status is cast to byte in the default unchecked context, so a value above 255 wraps
		/// before the lookup, e.g. 300 becomes 44.
		/// </summary>
		public string status_text { get { return PackageStatus.Description(((byte)status)); } }

		public string status_color { get { return PackageStatus.Color(((byte)status)); } }

		public CaseViewModel()
		{ linkedTables = new List<LinkedTableViewModel>(); }

		/// <summary>
		/// Prefixes the serial with the literal "(00)", e.g. serial "123" gives "(00)123"; a null
		/// serial gives just "(00)".
		/// </summary>
		public override string ToString()
		{ return string.Format("(00){0}", serial); }
	}
}
