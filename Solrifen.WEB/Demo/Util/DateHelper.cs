using System;

namespace Solrifen.WEB.Demo.Util
{
    public static class DateHelper
    {
        /// <summary>
        /// Shelf (expiry) date as shown on the pages, for example "31.12.2027".
        /// </summary>
        public static String ShelfDate(DateTime date)
        {
            return date.ToString("dd.MM.yyyy");
        }
    }
}
