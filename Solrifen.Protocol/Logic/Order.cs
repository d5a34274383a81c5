/*
 * Carries one order: its name, its article, its per-level field values, and serial number arrays
 * named for items, wrappers, cases and pallets.
 */
using System.Collections.Generic;

namespace Solrifen.Protocol.Logic
{
    public class Order
    {
        public string OrderName { get; set; }

        public string ArticleName { get; set; }

        public List<OrderFields> OrderFieldsList { get; set; }

        public string[] SnSerials { get; set; }

        public string[] WrapperSerials { get; set; }

        public string[] CaseSerials { get; set; }

        public string[] PalletSerials { get; set; }

        public Order()
        {
            OrderFieldsList = new List<OrderFields>();
        }
    }

    /// <summary>
    /// Holds the name and value elements for one level; its nested Element differs from
    /// Logic.Element by carrying a value instead of a display name.
    /// </summary>
    public class OrderFields
    {
        public int Level { get; set; }
        public List<Element> Elements { get; set; }
        public OrderFields(int level)
        {
            Level = level;
            Elements = new List<Element>();
        }

        public class Element
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }
    }
}
