using IXRARIX.Entities.Base;
using System;
using System.IO;

namespace IXRARIX.Entities.PlanFact
{
    /// <summary>
    /// Информация о колонке плана-факта.
    /// </summary>
    [Serializable]
    public class PlanColumn : IEntity
    {
        /// <summary>
        /// Название типа плана-факта (в xml-документе).
        /// </summary>
        public virtual string EntityTypeName => "PlanColumn";

        /// <summary>
        /// Конструктор сущности (для сериализации).
        /// </summary>
        public PlanColumn() { IsVisibility = true; }

        /// <summary>
        /// Конструктор класса, выполняющий сериализацию из <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader"></param>
        public PlanColumn(BinaryReader reader)
        {
            // Set before reading so the flag stays true if construction fails before the stored
            // value is read.
            IsVisibility = true;
            // Fields are read in exactly the order Serialize writes them; reordering either side
            // shifts every later field and breaks the casts.
            Name = (string)reader.ReadObject();
            TypeName = (string)reader.ReadObject();
            Description = (string)reader.ReadObject();
            // The cast throws if the stream holds null or a non-bool value in this slot.
            IsVisibility = (bool)reader.ReadObject();
            ColorHex = (string)reader.ReadObject();
        }

        /// <summary>
        /// Сериализует сущность для последующей работы с ней (для клиент-серверного взаимодействия).
        /// </summary>
        /// <param name="writer">Сериализующий объект</param>
        public virtual void Serialize(BinaryWriter writer)
        {
            // Order here must match the reading constructor: Name, TypeName, Description,
            // IsVisibility, ColorHex. Derived types append their fields after these five.
            writer.WriteObject(Name);
            writer.WriteObject(TypeName);
            writer.WriteObject(Description);
            writer.WriteObject(IsVisibility);
            writer.WriteObject(ColorHex);
        }

        /// <summary>
        /// Внутрисистемное имя колонки.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Имя типа (план, факт, остаток).
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Описание колонки, выводимое пользователю.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Флаг, указывающий, виден ли данный столбец.
        /// По умолчанию имеет значение <see langword="true"/>.
        /// </summary>
        public bool IsVisibility { get; set; } = true;
        /// <summary>
        /// Colour of the column as a hex string; written and read as the last base field.
        /// </summary>
        public string ColorHex { get; set; }

        /// <summary>
        /// Returns Description, so a column without a description shows as null.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
