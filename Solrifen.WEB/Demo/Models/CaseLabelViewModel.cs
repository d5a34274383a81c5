/*
 * Holds one case label's data and joins the fields that make up its label code into a single
 * string.
 */
namespace Solrifen.WEB.Demo.Models
{
    public class CaseLabelViewModel
    {
        public int id { get; set; }
        public string serial { get; set; }
        public int product_tnved { get; set; }
        public string company_code { get; set; }
        public int level { get; set; }
        public string image { get; set; }

		/// <summary>
		/// Appends product_tnved, level, company_code and serial with no separators, e.g. 3004, 1,
		/// "ABC", "0001" gives "30041ABC0001"; a null string field adds nothing.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append(product_tnved);
			builder.Append(level);
			builder.Append(company_code);
			builder.Append(serial);
			return builder.ToString();
		}
	}
}
