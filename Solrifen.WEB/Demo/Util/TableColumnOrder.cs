/*
 * Carries one column ordering entry: a column index and a direction string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Util
{
    public class TableColumnOrder
    {
        public Int32 column { get; set; }
        public String dir { get; set; }
    }
}
