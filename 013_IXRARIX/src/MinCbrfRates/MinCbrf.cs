namespace MinCbrfRates
{
    using System.Runtime.Serialization;
    using Dictionaries.CbrfTypes;
    #region Usings
    using Common.Data;
    using Data2;
    using DateValues;
    using Domain;
    using EntityModels;
    using MoneyValues;
    using Runtime2;
    using Types;

    #endregion
    /// <summary>
    /// Сущность "Минимальные суммы начислений по 2 и 3 категориям"
    /// </summary>
    [System.Serializable]
    public class MinCbrf : PersistentObjectBase
    {
        /// <summary>
        /// Конструктор для класса "Минимальные суммы начислений по 2 и 3 категориям" /// </summary>
        public MinCbrf()
            : base("IXRARIX.MIN_CBRF")
        {
        }

        /// <summary>
        /// Конструктор для наследника /// </summary>
        protected MinCbrf(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор-инициализатор объектов /// </summary>
        /// <param name="od"> Базовый объект </param> /// <param name="apartment"> Секция объекта </param> /// <param name="pkValue"> Значение первичного ключа </param>
        protected MinCbrf(Data2.ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор-инициализатор для сериализации /// </summary>
        /// <param name="info"> Хранилище сериализованных данных </param> /// <param name="context"> Контекст сериализации </param>
        protected MinCbrf(SerializationInfo info, StreamingContext context)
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
            // Must return MinCbrf so that entities rebuilt from a definition and key keep this
            // type. A derived class needs its own override.
            return new MinCbrf(f, s, ap);
        }

        /// <summary>
        /// Копирование сущности
        /// </summary>
        /// <returns> Копия сущности </returns>
        protected override EntityInstance CreateCopy()
        {
            // The copy is built from this.Base, not from the field accessors.
            return new MinCbrf(this.Base);
        }

        #region Бизнес-логика

        /// <summary>
        /// ID
        /// </summary>
        public IdValue MinCbrfId()
        {
            return (IdValue)AsPersistent["MinCbrfID"];
        }

        /// <summary>
        /// Сумма
        /// </summary>
        public MoneyValue Price()
        {
            // Price is the minimum amount for the category in CbrfType. It applies from the date
            // in DateBegin.
            return (MoneyValue)AsPersistent["Price"];
        }

        /// <summary>
        /// Дата начала действия
        /// </summary>
        public DateValue DateBegin()
        {
            // Start of the period in which Price applies. No end date is stored, so a period is
            // bounded only by the next DateBegin for the same category.
            return (DateValue)AsPersistent["DateBegin"];
        }

        /// <summary>
        /// Категория СБРФ
        /// </summary>
        public CbrfType CbrfType()
        {
            return (CbrfType)AsPersistent["CbrfType"];
        }

        /// <summary>
        /// Категория СБРФ
        /// </summary>
        public void SetCbrfType(CbrfType value)
        {
            // The category reference is set through AssignObject rather than by direct assignment
            // to the slot.
            AssignObject(AsPersistent["CbrfType"], value);
        }
        #endregion Бизнес-логика

        #region Статические данные

        /// <summary>
        /// Класс "Минимальные суммы начислений по 2 и 3 категориям"
        /// </summary>
        /// <param name="f"> Заполнять ли данными </param>
        /// <param name="s"> Секция </param>
        /// <returns> Экземпляр класса "Минимальные суммы начислений по 2 и 3 категориям" </returns>
        public static MinCbrf Create(bool f = true, Session s = null)
        {
            // With no session, the entity comes from EntityFactory. With a session, it comes from
            // EntityLoader in that session. The type name must match the one in the public
            // constructor.
            if ((object)s == null)
            {
                return (MinCbrf)EntityFactory.New("IXRARIX.MIN_CBRF", f);
            }

            return (MinCbrf)EntityLoader.New(s, "IXRARIX.MIN_CBRF", f);
        }

        /// <summary>
        /// Ключ класса
        /// </summary>
        /// <param name="f"> Значение </param>
        /// <param name="s"> Секция </param>
        /// <returns> Экземпляр класса по ключу </returns>
        public static MinCbrf GetByKey(object f, Session s = null)
        {
            // With no session, EntityCreator.AsIs builds the entity from the key. With a session,
            // EntityFinder looks it up there. Both paths cast to MinCbrf.
            if ((object)s == null)
            {
                return (MinCbrf)EntityCreator.AsIs("IXRARIX.MIN_CBRF", f);
            }

            return (MinCbrf)EntityFinder.Find(s, "IXRARIX.MIN_CBRF", f);
        }

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName MinCbrfIdColumn = new FieldNames.FieldName("MinCbrfID");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName PriceColumn = new FieldNames.FieldName("Price");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName DateBeginColumn = new FieldNames.FieldName("DateBegin");

        /// <summary>
        /// Слова Nature
        /// </summary>
        public static readonly FieldNames.FieldName CbrfTypeColumn = new FieldNames.FieldName("CbrfType");
        #endregion Статические данные
    }
}
