using IXRARIX.Entities.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IXRARIX.Entities.PlanFact
{
    /// <summary>
    /// Класс, в котором хранится таблица план-фактов.
    /// </summary>
    [Serializable]
    public class PlanFactList : List<object[]>, IEntity
    {
        /// <summary>
        /// Unlike the column classes, this is not virtual, so a derived list would report the same
        /// type name.
        /// </summary>
        public string EntityTypeName => nameof(PlanFactList);

        /// <summary>
        /// Колонки, которые будут отображены пользователю.
        /// </summary>
        public List<PlanColumn> PlanColumns { get; set; }

        /// <summary>
        /// Полный список колонок.
        /// </summary>
        public List<PlanColumn> AllColumns { get; set; }

        /// <summary>
        /// Создает экземпляр класса на основе заготовленной таблицы план-фактов.
        /// </summary>
        /// <param name="list">Таблцица план-факта, в которой значения уже расставлены по порядку колонок.</param>
        public PlanFactList() : this(new List<object[]>())
        {
        }

        public PlanFactList(List<object[]> list) : base(list)
        {
            // Both lists start empty, so callers can add to them without null checks.
            PlanColumns = new List<PlanColumn>();
            AllColumns = new List<PlanColumn>();
        }

        /// <summary>
        /// Stream layout: row count and rows, then visible-column count and columns, then
        /// full-column count and columns. Counts are plain Int32 values, not WriteObject values.
        /// </summary>
        public PlanFactList(BinaryReader reader)
        {
            PlanColumns = new List<PlanColumn>();
            AllColumns = new List<PlanColumn>();
            
            // A count of zero yields an empty table; each row is cast to object[], so any other
            // stored type throws.
            int n = reader.ReadInt32();
            for (int i = 0; i < n; i++)
                Add((object[])reader.ReadObject());

            // Each visible column must have been written as a PlanColumn or a subclass, because of
            // the cast.
            n = reader.ReadInt32();
            for (int i = 0; i < n; i++)
                PlanColumns.Add((PlanColumn)reader.ReadObject());

            n = reader.ReadInt32();
            for (int i = 0; i < n; i++)
                AllColumns.Add((PlanColumn)reader.ReadObject());
        }

        public void Serialize(BinaryWriter writer)
        {
            // Counts come from the collections, so a null PlanColumns or AllColumns throws here.
            writer.Write(Count);
            foreach (var row in this)
                writer.WriteObject(row);

            writer.Write(PlanColumns.Count);
            foreach (var col in PlanColumns)
                writer.WriteObject(col);

            writer.Write(AllColumns.Count);
            foreach (var col in AllColumns)
                writer.WriteObject(col);
        }
    }
}
