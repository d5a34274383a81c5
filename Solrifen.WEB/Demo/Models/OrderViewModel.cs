/*
 * Order data as public fields: dates, product GTIN and name, quantity, and the work centre and
 * unit codes.
 */
using System;
namespace Solrifen.WEB.Demo.Models
{
	public class OrderViewModel
	{
		public DateTime StartDate;
		public DateTime BestBeforeDate;
		public string GTIN;
		public string ProductName;
		public int Quantity;
		public int WorkCenterCode;
		public int UnitOKEICode;
	}
}
