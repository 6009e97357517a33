using System.Collections.Generic;

namespace IXRARIX.Entities
{
    public partial class PlanFactStruct
    {
        private Dictionary<string, string> sections;
        private Dictionary<string, decimal> planValues;
        private Dictionary<string, decimal> factValues;

        public partial class QueryItem
        {
            /// <summary>
            /// Which dictionary the item's column goes to.
            /// </summary>
            public Type QueryType { get; set; }

            /// <summary>
            /// Key of the column's value in that dictionary.
            /// </summary>
            public string Name { get; set; }
        }
    }
}
