namespace IXRARIX.Entities
{
    using System;
    using System.Runtime.Serialization;
    using System.Data.SqlTypes;
    using RaldaVia;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using GEst.Common;

    /// <summary>
    /// Класс объекта IES.FRZL_SNILS_ITEM ФРЗЛ информация о СНИЛС
    /// </summary>
    [Serializable]
    public class FRZL_SNILS_ITEM : FRZL_RESPONSE_ITEM
    {
        /// <summary>
        /// Атрибут SNILS
        /// </summary>
        public const string aSNILS = "SNILS";
        /// <summary>
        /// Указатель FrzlResponseParseDatahistory
        /// </summary>
        public const string pFrzlResponseParseDatahistory = "FrzlResponseParseDatahistory";

        /// <summary>
        /// Human-readable name of this object type, kept apart from the type name used for lookup.
        /// </summary>
        public const string ObjectDescription = @"ФРЗЛ информация о СНИЛС";
        /// <summary>
        /// Type name passed to the base constructor and to every GetInstance lookup, so it must
        /// match the registered object description exactly.
        /// </summary>
        public const string _Entity = "IES.FRZL_SNILS_ITEM";

        /// <summary>
        /// Конструктор для создания объекта IES.FRZL_SNILS_ITEM
        /// </summary>
        public FRZL_SNILS_ITEM()
            : base(_Entity)
        { }
        
        /// <summary>
        /// Конструктор для создания объектов, наследующихся от IES.FRZL_SNILS_ITEM
        /// </summary>
        /// <param name="DataName">Имя типа объектов IES.FRZL_SNILS_ITEM</param>
        protected FRZL_SNILS_ITEM(string DataName)
            : base(DataName)
        { }
        
        /// <summary>
        /// Конструктор для создания объекта IES.FRZL_SNILS_ITEM при его чтении
        /// </summary>
        /// <param name="od">Описание объекта IES.FRZL_SNILS_ITEM</param>
        /// <param name="apartment">Коллекция</param>
        /// <param name="pkValue">Значение первичного ключа объекта (необходимо указывать, если исходный объект был с первичным ключом)</param>
        protected FRZL_SNILS_ITEM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        { }
        
        /// <summary>
        /// Конструктор для сериализации контейнера
        /// </summary>
        protected FRZL_SNILS_ITEM(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        
        /// <summary>
        /// Called when an existing object is read; it must build this class rather than the base
        /// one, or the casts in GetInstance would fail.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            //Загружаем объект с диска
            return new FRZL_SNILS_ITEM(od, apartment, pkValue);
        }
        /// <summary>
        /// Called for a new object; it passes DataName on so that a subclass keeps its own type
        /// name.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            //Создаем новый объект
            return new FRZL_SNILS_ITEM(DataName);
        }
        /// <summary>
        /// Атрибут SNILS
        /// </summary>
        public GEst.Common.Fields.StringField SNILS
        {
            // The cast assumes the field registered under "SNILS" is a string field; a different
            // field type gives InvalidCastException here.
            get { return (GEst.Common.Fields.StringField)Fields[aSNILS]; }
        }
        /// <summary>
        /// Указатель FrzlResponseParseDatahistory
        /// </summary>
        public FRZL_RESPONSE_PARSE_DATAHISTORY FrzlResponseParseDatahistory
        {
            // A null reference gives null here, and a reference to another type fails the cast.
            get { return (FRZL_RESPONSE_PARSE_DATAHISTORY)Fields[pFrzlResponseParseDatahistory].Value; }
            set { Fields[pFrzlResponseParseDatahistory].Value = value; }
        }

        /// <summary>
        /// Path steps built from the attribute names, for use in expressions and required-attribute
        /// paths; they must stay in step with the constants.
        /// </summary>
        public static readonly GEst.Expression.StepString siaSNILS = new GEst.Expression.StepString(aSNILS);
        public static readonly GEst.Expression.StepString sipFrzlResponseParseDatahistory = new GEst.Expression.StepString(pFrzlResponseParseDatahistory);
        
        /// <summary>
        /// Возвращает экземпляр объекта IES.FRZL_SNILS_ITEM
        /// </summary>
        /// <param name="isNew">Если true, будет создан новый объект, иначе объект будет в состоянии ReadOnly</param>
        /// <returns>Новый экземпляр объкта IES.FRZL_SNILS_ITEM</returns>
        public static new FRZL_SNILS_ITEM GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment the global instance factory is used, otherwise the apartment
            // builds the object so it belongs to that collection.
            if (apartment == null)
                return (FRZL_SNILS_ITEM)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (FRZL_SNILS_ITEM)apartment.GetInstance(_Entity, isNew);
        }
        
        /// <summary>
        /// Возвращает экземпляр объекта IES.FRZL_SNILS_ITEM
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта IES.FRZL_SNILS_ITEM</returns>
        public static new FRZL_SNILS_ITEM GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Same choice of factory as above, but the object is looked up by primary key instead
            // of created.
            if (apartment == null)
                return (FRZL_SNILS_ITEM)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (FRZL_SNILS_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }
    }

}
