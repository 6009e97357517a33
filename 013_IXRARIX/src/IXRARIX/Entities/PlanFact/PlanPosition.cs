using IXRARIX.Entities.Base;
using System;
using System.IO;

namespace IXRARIX.Entities.PlanFact
{
    /// <summary>
    /// Информация о позиции плана-факта.
    /// </summary>
    [Serializable]
    public class PlanPosition : PlanColumn, IEntity
    {
        /// <summary>
        /// Название типа плана-факта (в xml-документе).
        /// </summary>
        public override string EntityTypeName => "PlanPosition";

        /// <summary>
        /// Конструктор сущности (для сериализации).
        /// </summary>
        public PlanPosition() : base() { }

        /// <summary>
        /// Конструктор класса, выполняющий сериализацию из <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader"></param>
        public PlanPosition(BinaryReader reader) : base(reader)
        {
            // Eight int indexes follow the five base fields, in this fixed order; the writer must
            // use the same order, otherwise values land in the wrong properties without any error.
            PlanIndex = (int)reader.ReadObject();
            FactIndex = (int)reader.ReadObject();
            RestIndex = (int)reader.ReadObject();
            PlanPeriodIndex = (int)reader.ReadObject();
            FactPeriodIndex = (int)reader.ReadObject();
            MekPeriodIndex = (int)reader.ReadObject();
            PlanCutPeriodIndex = (int)reader.ReadObject();
            AcceptedPeriodIndex = (int)reader.ReadObject();
        }

        /// <summary>
        /// Writes the base fields, then the eight indexes in the order the reading constructor
        /// expects them. Adding a new index means appending it at the end on both sides.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // Each index is boxed through WriteObject, so the reader casts it back to int; a
            // mismatch in type or position throws InvalidCastException.
            writer.WriteObject(PlanIndex);
            writer.WriteObject(FactIndex);
            writer.WriteObject(RestIndex);
            writer.WriteObject(PlanPeriodIndex);
            writer.WriteObject(FactPeriodIndex);
            writer.WriteObject(MekPeriodIndex);
            writer.WriteObject(PlanCutPeriodIndex);
            writer.WriteObject(AcceptedPeriodIndex);
        }

        /// <summary>
        /// Индекс плана.
        /// </summary>
        public int PlanIndex { get; set; }

        /// <summary>
        /// Индекс факта.
        /// </summary>
        public int FactIndex { get; set; }

        /// <summary>
        /// Индекс остатка.
        /// </summary>
        public int RestIndex { get; set; }

        /// <summary>
        /// Индекс планового периода.
        /// </summary>
        public int PlanPeriodIndex { get; set; }

        /// <summary>
        /// Индекс фактического периода.
        /// </summary>
        public int FactPeriodIndex { get; set; }

        /// <summary>
        /// Индекс периода МЭК.
        /// </summary>
        public int MekPeriodIndex { get; set; }

        /// <summary>
        /// Индекс периода вырезки по плану.
        /// </summary>
        public int PlanCutPeriodIndex { get; set; }

        /// <summary>
        /// Индекс акцептованного периода. 
        /// </summary>
        public int AcceptedPeriodIndex { get; set; }
    }
}
