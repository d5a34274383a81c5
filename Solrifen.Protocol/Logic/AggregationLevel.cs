/*
 * Plain data holder for one aggregation level: its number, child count and name.
 */
namespace Solrifen.Protocol.Logic
{
    public class AggregationLevel
    {
        public int Level { get; set; }

        public int ChildCount { get; set; }

        public string Name { get; set; }
    }
}
