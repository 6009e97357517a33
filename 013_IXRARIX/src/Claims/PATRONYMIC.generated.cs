namespace Claims
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Record over the IXRARIX.PATRONYMIC reference table with two columns, ID and OT. The table
    /// name literal recurs in every constructor and fetch method, so all of them must change
    /// together.
    /// </summary>
    [Serializable()]
    public class PatronymicRecord : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Конструктор для создания справочника без привязки к типу.
        /// </summary>
        public
        PatronymicRecord() : 
                base("IXRARIX.PATRONYMIC")
        {
        }
        
        /// <summary>
        /// Конструктор для производных классов.
        /// </summary>
        /// <param name="DataName">Имя данных.</param>
        protected
        PatronymicRecord(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор для создания справочника будет вызываться из объекта связанным таблицей.
        /// </summary>
        /// <param name="od">Объект данных на котором создаем.</param>
        /// <param name="apartment">Тип создаваемого объекта.</param>
        /// <param name="pkValue">Значение первичного ключа.</param>
        protected
        PatronymicRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Конструктор используется для создания объекта при десериализации XML и бинарного формата.
        /// </summary>
        /// <param name="info">Данные для десериализации объекта.</param>
        /// <param name="context">Контекст потоковой передачи для десериализуемого объекта.</param>
        protected
        PatronymicRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        /// Функция, создающая объект для свойства Child.
        /// Для ручного переопределения.
        /// </summary>
        /// <param name="f">Свойство объекта.</param>
        /// <param name="s">Сущность свойства объекта.</param>
        /// <param name="ap">Идентификатор объекта данных.</param>
        /// <returns>Созданный объект.</returns>
        protected override EntityModels.EntityInstance
        CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Must return this class so that instances the base builds from a definition keep the
            // typed accessors below.
            return (new PatronymicRecord(f, s, ap));
        }
        
        /// <summary>
        /// Функция создания копии объекта для массива Child.
        /// Для ручного переопределения.
        /// </summary>
        /// <returns>Копия объекта.</returns>
        protected override EntityModels.EntityInstance
        CreateCopy()
        {
            // Only the data name is passed on, so this call gives the copy no field values.
            return (new PatronymicRecord(Runtime2.EntityHelper.GetDataName(this)));
        }
        
        [SpecialName()]
        public NumberTypes.IntegerValue
        Id()
        {
            // The column names used here, "ID" and "OT", must match the strings in IdField and
            // CategoryField below. Fields are looked up by this text.
            return ((NumberTypes.IntegerValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ID")));
        }
        
        [SpecialName()]
        public TextTypes.TextValue
        Category()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OT")));
        }
        
        /// <summary>
        /// Функция возвращает одну запись из таблицы IXRARIX.PATRONYMIC
        /// </summary>
        /// <param name="f">Признак того, что объект будет доступен только на чтение.</param>
        /// <param name="s">Контекст объектов.</param>
        /// <returns>Созданный объект.</returns>
        /// <remarks>
        /// Если вы используете собственный контекст объектов, то данные с внешним ключом (объектом или множеством объектов) 
        /// будут использоваться из этого контекста.
        /// </remarks>
        public static PatronymicRecord Fetch(bool f = true, Domain.Session s = null)
        {
            // Without a session the record is created on its own. With a session it is loaded
            // inside that session. In both cases f still decides read-only access.
            if ((s == null))
            {
                return ((PatronymicRecord)(Runtime2.EntityFactory.Create("IXRARIX.PATRONYMIC", f)));
            }
            else
            {
                return ((PatronymicRecord)(Runtime2.EntityLoader.Create(s, "IXRARIX.PATRONYMIC", f)));
            }
        }
        
        /// <summary>
        /// Функция возвращает запись из таблицы IXRARIX.PATRONYMIC по значению первичного ключа
        /// </summary>
        /// <param name="f">Значение первичного ключа записи.</param>
        /// <param name="s">Контекст объектов.</param>
        /// <returns>Созданный объект</returns>
        /// <remarks>
        /// Если вы используете собственный контекст объектов, то данные с внешним ключом (объектом или множеством объектов) 
        /// будут использоваться из этого контекста.
        /// </remarks>
        public static PatronymicRecord FetchByKey(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                // This follows the same split as Fetch. A null session creates the record by key;
                // otherwise the key is looked up within the given session.
                return ((PatronymicRecord)(Runtime2.EntityCreator.CreateByKey("IXRARIX.PATRONYMIC", f)));
            }
            else
            {
                return ((PatronymicRecord)(Runtime2.EntityFinder.FindByKey(s, "IXRARIX.PATRONYMIC", f)));
            }
        }
        /// <summary>
        /// These names refer to columns elsewhere, so keep them identical to the strings the
        /// accessors use.
        /// </summary>
        public static FieldNames.FieldName
        IdField = new FieldNames.FieldName("ID");

        public static FieldNames.FieldName
        CategoryField = new FieldNames.FieldName("OT");
    }
}
