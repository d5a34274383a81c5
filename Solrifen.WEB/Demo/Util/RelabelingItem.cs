/*
 * Holds one pair of serial numbers, old and new, for relabeling.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Util
{
    public class RelabelingItem
    {
        public String old_serial { get; set; }
        public String new_serial { get; set; }
    }
}
