using System;
using System.Collections.Generic;

namespace Solrifen.WEB.Demo.Util
{
    /// <summary>
    /// Server-side request of a DataTables (1.10) table: draw counter, page and sort order.
    /// </summary>
    public class TableParams
    {
        public Int32 draw { get; set; }
        public Int32 start { get; set; }
        public Int32 length { get; set; }
        public List<TableColumnOrder> order { get; set; } = new List<TableColumnOrder>();
    }

    /// <summary>
    /// Server-side request of a legacy DataTables table; sEcho is sent back as it came.
    /// </summary>
    public class jQueryDataTableParamModel
    {
        public String sEcho { get; set; }
    }
}
