/*
 * Carries a per-column search value and a regex field, both as strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Util
{
    public class TableColumnSearch
    {
        public String value { get; set; }
        public String regex { get; set; }
    }
}
