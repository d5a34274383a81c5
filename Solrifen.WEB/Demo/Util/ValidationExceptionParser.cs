/*
 * Turns an Entity Framework validation exception into plain text, one error message per line,
 * taken from every failing entity in order.
 */
using System;
using System.Data.Entity.Validation;
using System.Text;

namespace Solrifen.WEB.Demo.Util
{
    public static class ValidationExceptionParser
    {
        public static String Parse(DbEntityValidationException ex)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var eve in ex.EntityValidationErrors)
            {
                foreach (var ve in eve.ValidationErrors)
                {
                    sb.AppendLine(ve.ErrorMessage);
                }
            }
            // Each message, the last one included, ends with a line break; with no errors the
            // result is an empty string.
            return sb.ToString();
        }
    }
}
