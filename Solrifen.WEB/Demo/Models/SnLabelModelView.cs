using System;
using System.Linq;
using System.Text;

namespace Solrifen.WEB.Demo.Models
{
    /// <summary>
    /// Data for one unit label, turned into a GS1 DataMatrix text.
    /// </summary>
    public class SnLabelModelView
    {
        public int id { get; set; }
        public string serial { get; set; }
        public string batch_serial { get; set; }
        public string product_gtin { get; set; }
        public string product_tnved { get; set; }
        public int product_shelf_life { get; set; }
        public DateTime date { get; set; }
        public string image { get; set; }

        /// <summary>
        /// Сформировать из текущих данных строку со всей необходимой информацией для печати в стандарте DataMatrix
        /// </summary>
        public override string ToString()
        {
            // Expiry is counted from the pack's date, so a reprint on another day gives the same
            // date. A shelf life of 30 on the 1st gives the 31st.
            DateTime expiry_date = date;
            expiry_date = expiry_date.AddDays(product_shelf_life);
            string expiry = expiry_date.ToString("yyMMdd");
            StringBuilder dmText = new StringBuilder();
            dmText.Append("01"); // 01 = GTIN
            dmText.Append(product_gtin);
            dmText.Append("17"); // 17 = yyMMdd (дата годности)
            dmText.Append(expiry);
            dmText.Append("10"); // 10 = номер серии
            // Batch and serial are variable-length fields written without a separator, so a reader
            // can only split them if a separator is added between fields when encoding.
            dmText.Append(batch_serial);
            dmText.Append("21"); // 21 = серийный номер
            dmText.Append(serial);
            dmText.Append("240"); // 240 = код тнвэд
            dmText.Append(product_tnved);
            return dmText.ToString();
        }

    }
}
