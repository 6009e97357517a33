namespace Coefficients2
{
    using System.Runtime.Serialization;
    #region Usings
    using Common.Data;
    using Data2;
    using DateValues;
    using Domain;
    using EntityCollections;
    using EntityModels;
    using Runtime2;
    using TextValues;
    using Types;

    #endregion
    /// <summary>
    /// Сущность "Коэффициенты"
    /// </summary>
    [System.Serializable]
    public class CoefficientLexem : PersistentObjectBase
    {
        /// <summary>
        /// Конструктор для класса "Коэффициенты" /// </summary>
        public CoefficientLexem()
            : base("IXRARIX.COEFFICIENT_LEXEM")
        {
        }

        /// <summary>
        /// Конструктор для наследника /// </summary>
        protected CoefficientLexem(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор-инициализатор объектов /// </summary>
        /// <param name="od"> Базовый объект </param> /// <param name="apartment"> Секция объекта </param> /// <param name="pkValue"> Значение первичного ключа </param>
        protected CoefficientLexem(Data2.ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор-инициализатор для сериализации /// </summary>
        /// <param name="info"> Хранилище сериализованных данных </param> /// <param name="context"> Контекст сериализации </param>
        protected CoefficientLexem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// создание сущности. Используется при десериализации
        /// </summary>
        /// <param name="f"> Базовый объект сущности </param>
        /// <param name="s"> Секция </param>
        /// <param name="ap"> Ключ </param>
        /// <returns> Сущность </returns>
        protected override EntityInstance CreateInstance(
            ObjectDefinition f, Session s, object ap)
        {
            // Must return CoefficientLexem so that entities rebuilt from a definition and key keep
            // this type. A derived class needs its own override.
            return new CoefficientLexem(f, s, ap);
        }

        /// <summary>
        /// Копирование сущности
        /// </summary>
        /// <returns> Копия сущности </returns>
        protected override EntityInstance CreateCopy()
        {
            // The copy is built from this.Base, not from the field accessors.
            return new CoefficientLexem(this.Base);
        }

        #region Бизнес-логика

        /// <summary>
        /// ID
        /// </summary>
        public IdValue Identifier()
        {
            // The accessor is named Identifier, but the stored field is "CoefficientLexemID". Keep
            // this string equal to the one in IdentifierColumn.
            return (IdValue)AsPersistent["CoefficientLexemID"];
        }

        /// <summary>
        /// Условие
        /// </summary>
        public TextValue Condition()
        {
            return (TextValue)AsPersistent["Condition"];
        }

        /// <summary>
        /// Код
        /// </summary>
        public TextValue Code()
        {
            return (TextValue)AsPersistent["Code"];
        }

        /// <summary>
        /// Наименование
        /// </summary>
        public TextValue Name()
        {
            return (TextValue)AsPersistent["Name"];
        }

        /// <summary>
        /// Дата изменения
        /// </summary>
        public DateValue EditDate()
        {
            return (DateValue)AsPersistent["EditDate"];
        }

        /// <summary>
        /// Сущности
        /// </summary>
        public EntityCollection Entities()
        {
            // Entities is a collection held in one persistent slot. Reading it casts to
            // EntityCollection, so a value of any other type in that slot fails here.
            return (EntityCollection)AsPersistent["Entities"];
        }

        /// <summary>
        /// Сущности
        /// </summary>
        public void SetEntities(EntityCollection value)
        {
            // The collection is replaced through AssignObject rather than by direct assignment to
            // the slot.
            AssignObject(AsPersistent["Entities"], value);
        }
        #endregion Бизнес-логика

        #region Статические данные

        /// <summary>
        /// Класс "Коэффициенты"
        /// </summary>
        /// <param name="f"> Заполнять ли данными </param>
        /// <param name="s"> Секция </param>
        /// <returns> Экземпляр класса "Коэффициенты" </returns>
        public static CoefficientLexem Create(bool f = true, Session s = null)
        {
            // With no session, the entity comes from EntityFactory. With a session, it comes from
            // EntityLoader in that session. The type name must match the one in the public
            // constructor.
            if ((object)s == null)
            {
                return (CoefficientLexem)EntityFactory.New("IXRARIX.COEFFICIENT_LEXEM", f);
            }

            return (CoefficientLexem)EntityLoader.New(s, "IXRARIX.COEFFICIENT_LEXEM", f);
        }

        /// <summary>
        /// Ключ класса
        /// </summary>
        /// <param name="f"> Значение </param>
        /// <param name="s"> Секция </param>
        /// <returns> Экземпляр класса по ключу </returns>
        public static CoefficientLexem GetByKey(object f, Session s = null)
        {
            // With no session, EntityCreator.AsIs builds the entity from the key. With a session,
            // EntityFinder looks it up there. Both paths cast to this class.
            if ((object)s == null)
            {
                return (CoefficientLexem)EntityCreator.AsIs("IXRARIX.COEFFICIENT_LEXEM", f);
            }

            return (CoefficientLexem)EntityFinder.Find(s, "IXRARIX.COEFFICIENT_LEXEM", f);
        }

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName IdentifierColumn = new FieldNames.FieldName("CoefficientLexemID");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName ConditionColumn = new FieldNames.FieldName("Condition");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName CodeColumn = new FieldNames.FieldName("Code");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName NameColumn = new FieldNames.FieldName("Name");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName EditDateColumn = new FieldNames.FieldName("EditDate");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName EntitiesColumn = new FieldNames.FieldName("Entities");
        #endregion Статические данные
    }
}
