/*
 * Groups per-level counters: each Statistics.AggregationLevel holds an id and a list of status and
 * value counters, started empty by its constructor, and is distinct from Logic.AggregationLevel.
 */
using System.Collections.Generic;

namespace Solrifen.Protocol.Logic
{
    public static class Statistics
    {
        public class AggregationLevel
        {
            public int Id { get; set; }

            public List<Counter> Counters { get; set; }

            public AggregationLevel(int id)
            {
                this.Id = id;
                this.Counters = new List<Counter>();
            }
        }

        public class Counter
        {
            public int Status { get; set; }

            public int Value { get; set; }
        }
    }
}
