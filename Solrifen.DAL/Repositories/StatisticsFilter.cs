/*
 * Holds optional date bounds, three grouping flags and status criteria as settable properties
 * behind IFilter, with no logic of its own.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Solrifen.DAL.Repositories
{
    public class StatisticsFilter : IFilter
    {
        public StatisticsFilter()
        {
            this.groupByHour = false;
            this.groupByDay = false;
            this.groupByMonth = false;
        }

        public DateTime? minDate { get; set; }

        public DateTime? maxDate { get; set; }

        public bool groupByHour { get; set; }

        public bool groupByDay { get; set; }

        public bool groupByMonth { get; set; }

        /// <summary>
        /// Nothing here stops both status and statusList from being set at once.
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        /// The constructor leaves this null until a caller assigns a list.
        /// </summary>
        public List<int> statusList { get; set; }
    }
}
