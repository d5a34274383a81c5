/*
 * Describes a statistics query. It holds an optional date range bounded by minDate and maxDate, a
 * single status or a statusList, and three flags that pick hourly, daily or monthly grouping.
 */
using System;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class StatisticsFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// All three grouping flags start off, which matches their bool default.
        /// </summary>
        public StatisticsFilterDTO()
        {
            groupByHour = false;
            groupByDay = false;
            groupByMonth = false;
        }

        /// <summary>
        /// Both bounds are nullable, so either end of the range can be left unset.
        /// </summary>
        public Nullable<DateTime> minDate { get; set; }
        public Nullable<DateTime> maxDate { get; set; }
        public Nullable<int> status { get; set; }
        public bool groupByHour { get; set; }
        public bool groupByDay { get; set; }
        public bool groupByMonth { get; set; }
        /// <summary>
        /// new = 1, assigned = 2, not_available =11, destroyed = 3, withdrawn = 21, blocked = 4, defect = 5
        /// (DbSNSerializationStatus.cs)
        /// </summary>
        public List<int> statusList { get; set; }
    }
}
