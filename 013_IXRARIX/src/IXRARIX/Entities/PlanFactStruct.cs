/*
 * Holds one plan/fact row as three dictionaries: section texts, plan decimals and fact decimals.
 * The row comes either from a list of query items paired with raw column values, or from a binary
 * stream written by Serialize in the same order.
 */
using GEst.Common;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    [Serializable]
    public partial class PlanFactStruct : ServiceBase
    {
        public partial class QueryItem
        {
            /// <summary>
            /// Decides which of the three dictionaries a query item's value is stored in.
            /// </summary>
            public enum Type { Section, PlanValue, FactValue }

            public QueryItem()
            {
            }
        } // class QueryItem

        public Dictionary<string, string> Sections { get { return sections; } set { sections = value; } }
        public Dictionary<string, decimal> PlanValues { get { return planValues; } set { planValues = value; } }
        public Dictionary<string, decimal> FactValues { get { return factValues; } set { factValues = value; } }

        public string ClassName { get { return "PlanFactStruct"; } }

        /// <summary>
        /// qis and values are matched by position, so values[i] belongs to the i-th query item.
        /// values must therefore have at least as many entries as qis. If two items share a Name,
        /// the later one overwrites the earlier in its dictionary.
        /// </summary>
        public PlanFactStruct(List<QueryItem> qis, object[] values)
        {
            sections = new Dictionary<string, string>();
            planValues = new Dictionary<string, decimal>();
            factValues = new Dictionary<string, decimal>();

            int i = 0;
            foreach (QueryItem qi in qis)
            {
                // DBNull.Value becomes null here, so a database null is stored as a null section
                // or as 0 in the numeric branches.
                object curVal = (values[i] == DBNull.Value) ? null : values[i];

                switch (qi.QueryType)
                {
                    case QueryItem.Type.Section:
                        Sections[qi.Name] = curVal != null ? curVal.ToString() : null;
                        break;
                    case QueryItem.Type.PlanValue:
                        // The (decimal) cast unboxes, so the column value must be a boxed decimal.
                        // A boxed double or int would throw InvalidCastException, and null becomes
                        // 0.
                        PlanValues[qi.Name] = curVal != null ? (decimal)curVal : (decimal)0.0;
                        break;
                    case QueryItem.Type.FactValue:
                        FactValues[qi.Name] = curVal != null ? (decimal)curVal : (decimal)0.0;
                        break;
                }

                i++;
            }
        }

        public PlanFactStruct(System.IO.BinaryReader reader)
        {
            // These empty dictionaries are replaced straight away by the decoded ones below.
            sections = new Dictionary<string, string>();
            planValues = new Dictionary<string, decimal>();
            factValues = new Dictionary<string, decimal>();

            Sections = new CommandSerializer.DecodeDictionary<string, string>(reader).value;
            PlanValues = new CommandSerializer.DecodeDictionary<string, decimal>(reader).value;
            FactValues = new CommandSerializer.DecodeDictionary<string, decimal>(reader).value;
        }


        /// <summary>
        /// Writes Sections, PlanValues, FactValues in that order. The BinaryReader constructor
        /// reads them back in the same order, so both must change together.
        /// </summary>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            new CommandSerializer.DecodeDictionary<string, string>(Sections).Serialize(writer);
            new CommandSerializer.DecodeDictionary<string, decimal>(PlanValues).Serialize(writer);
            new CommandSerializer.DecodeDictionary<string, decimal>(FactValues).Serialize(writer);
        }
    } // class PlanFactStruct
}
