/*
 * Holds one row of plan-versus-fact data as three string-keyed dictionaries: section texts, plan
 * amounts and fact amounts. It can be filled from a database row paired with a list of query
 * items, or read back from a BinaryReader. The write method emits the dictionaries in the order
 * sections, plan, fact, and the reader constructor consumes them in that same order, so the two
 * must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace IXRARIX.Entities
{
    using BinaryStructBase = __n36b9f6219e2278fc9f2a561a.__n0ce7e5604b5f170521ba3e37;

    [Serializable]
    public partial class PlanFactStruct : BinaryStructBase
    {
        private Dictionary<string, string> _sections;
        private Dictionary<string, decimal> _planValues;
        private Dictionary<string, decimal> _factValues;

        public Dictionary<string, string> Sections
        {
            get
            {
                return this._sections;
            }
            set
            {
                this._sections = value;
            }
        }

        public Dictionary<string, decimal> PlanValues
        {
            get
            {
                return this._planValues;
            }
            set
            {
                this._planValues = value;
            }
        }

        public Dictionary<string, decimal> FactValues
        {
            get
            {
                return this._factValues;
            }
            set
            {
                this._factValues = value;
            }
        }

        public string __nc944808c421116ef1b859ce2()
        {
            return "PlanFactStruct";
        }

        /// <summary>
        /// Pairs each query item with the value at the same position, so values needs at least as
        /// many entries as qis. DBNull is read as null: a null section is stored as null, and a
        /// null plan or fact amount is stored as 0. A repeated item name overwrites the earlier
        /// entry. Plan and fact values must be boxed decimals, because the unboxing cast throws
        /// InvalidCastException for any other numeric type.
        /// </summary>
        public PlanFactStruct(List<QueryItem> qis, object[] values)
        {
            this.Sections = new Dictionary<string, string>();
            this.PlanValues = new Dictionary<string, decimal>();
            this.FactValues = new Dictionary<string, decimal>();
            int index = 0;
            foreach (QueryItem qi in qis)
            {
                object obj = values[index] == DBNull.Value ? (object)null : values[index];
                switch (qi.QueryType)
                {
                    case QueryItem.Type.Section:
                        this.Sections[qi.Name] = obj == null ? (string)null : obj.ToString();
                        break;
                    case QueryItem.Type.PlanValue:
                        this.PlanValues[qi.Name] = obj == null ? 0.0M : (decimal)obj;
                        break;
                    case QueryItem.Type.FactValue:
                        this.FactValues[qi.Name] = obj == null ? 0.0M : (decimal)obj;
                        break;
                }
                // Advances the position for every item, including item types no case handles, so
                // later items stay lined up with their values.
                ++index;
            }
        }

        /// <summary>
        /// Reads the three dictionaries in the same order the write method emits them; a stream
        /// written in any other order would be read into the wrong dictionaries.
        /// </summary>
        public PlanFactStruct(BinaryReader reader)
        {
            this.Sections = new __nab9b1142fd36ef9830e05c67.fba615faeeca457ebd79edfd1704b67a<string, string>(reader).c5b71b08557045ab9376bc341340ec00();
            this.PlanValues = new __nab9b1142fd36ef9830e05c67.fba615faeeca457ebd79edfd1704b67a<string, decimal>(reader).c5b71b08557045ab9376bc341340ec00();
            this.FactValues = new __nab9b1142fd36ef9830e05c67.fba615faeeca457ebd79edfd1704b67a<string, decimal>(reader).c5b71b08557045ab9376bc341340ec00();
        }

        public void __n8aeee0e0032dbe99442d2980(BinaryWriter writer)
        {
            new __nab9b1142fd36ef9830e05c67.fba615faeeca457ebd79edfd1704b67a<string, string>(this.Sections).__n8aeee0e0032dbe99442d2980(writer);
            new __nab9b1142fd36ef9830e05c67.fba615faeeca457ebd79edfd1704b67a<string, decimal>(this.PlanValues).__n8aeee0e0032dbe99442d2980(writer);
            new __nab9b1142fd36ef9830e05c67.fba615faeeca457ebd79edfd1704b67a<string, decimal>(this.FactValues).__n8aeee0e0032dbe99442d2980(writer);
        }

        public partial class QueryItem
        {
        }
    }
}
