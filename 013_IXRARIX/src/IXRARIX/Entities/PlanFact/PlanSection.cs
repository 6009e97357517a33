using IXRARIX.Entities.Base;
using System;
using System.IO;

namespace IXRARIX.Entities.PlanFact
{
    /// <summary>
    /// Информация о разделе плана-факта.
    /// </summary>
    [Serializable]
    public class PlanSection : PlanColumn, IEntity
    {
        /// <summary>
        /// Название типа плана-факта (в xml-документе).
        /// </summary>
        public override string EntityTypeName => "PlanSection";
        
        /// <summary>
        /// Конструктор сущности (для сериализации).
        /// </summary>
        public PlanSection() : base() { }

        /// <summary>
        /// Конструктор класса, выполняющий сериализацию из <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader"></param>
        public PlanSection(BinaryReader reader) : base(reader)
        {
            // Read after the five base fields, because the base constructor consumes those first;
            // the cast throws if the slot is null or not an int.
            DisplayNameIndex = (int)reader.ReadObject();
        }

        /// <summary>
        /// Сериализует сущность для последующей работы с ней (для клиент-серверного взаимодействия).
        /// </summary>
        /// <param name="writer">Сериализующий объект</param>
        public override void Serialize(BinaryWriter writer)
        {
            // Base fields go first so the layout matches the reading constructor, which calls the
            // base reader before reading DisplayNameIndex.
            base.Serialize(writer);
            writer.WriteObject(DisplayNameIndex);
        }

        /// <summary>
        /// Индекс отображаемого имени.
        /// </summary>
        public int DisplayNameIndex { get; set; }
    }
}
