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
    /// Класс объекта IES.NSI_UPDATE_XML Обновление справочника XML Обновление справочника XML
    /// </summary>
    [Serializable]
    public class NSI_UPDATE_XML : NSI_UPDATE
    {
        /// <summary>
        /// Атрибут XsdPath
        /// </summary>
        public const string aXsdPath = "XsdPath";
        /// <summary>
        /// Атрибут XmlBulkPath
        /// </summary>
        public const string aXmlBulkPath = "XmlBulkPath";

        /// <summary>
        /// Human-readable name of this object type, kept apart from the type name used for lookup.
        /// </summary>
        public const string ObjectDescription = @"Обновление справочников XML";
        /// <summary>
        /// Type name passed to the base constructor and to every GetInstance lookup, so it must
        /// match the registered object description exactly.
        /// </summary>
        public const string _Entity = "IES.NSI_UPDATE_XML";

        /// <summary>
        /// Конструктор для создания объекта IES.NSI_UPDATE_XML
        /// </summary>
        public NSI_UPDATE_XML()
            : base(_Entity)
        { }
        
        /// <summary>
        /// Конструктор для создания объектов, наследующихся от IES.NSI_UPDATE_XML
        /// </summary>
        /// <param name="DataName">Имя типа объектов IES.NSI_UPDATE_XML</param>
        protected NSI_UPDATE_XML(string DataName)
            : base(DataName)
        { }
        
        /// <summary>
        /// Конструктор для создания объекта IES.NSI_UPDATE_XML при его чтении
        /// </summary>
        /// <param name="od">Описание объекта IES.NSI_UPDATE_XML</param>
        /// <param name="apartment">Коллекция</param>
        /// <param name="pkValue">Значение первичного ключа объекта (необходимо указывать, если исходный объект был с первичным ключом)</param>
        protected NSI_UPDATE_XML(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        { }
        
        /// <summary>
        /// Конструктор для сериализации контейнера
        /// </summary>
        protected NSI_UPDATE_XML(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        
        /// <summary>
        /// Called when an existing object is read; it must return this class so the casts in
        /// GetInstance succeed.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            //Загружаем объект с диска
            return new NSI_UPDATE_XML(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            //Создаем новый объект
            return new NSI_UPDATE_XML(DataName);
        }
        /// <summary>
        /// Атрибут XsdPath
        /// </summary>
        public GEst.Common.Fields.StringField XsdPath
        {
            // Path string fields; this class does no checking of their contents.
            get { return (GEst.Common.Fields.StringField)Fields[aXsdPath]; }
        }
        /// <summary>
        /// Атрибут XmlBulkPath
        /// </summary>
        public GEst.Common.Fields.StringField XmlBulkPath
        {
            get { return (GEst.Common.Fields.StringField)Fields[aXmlBulkPath]; }
        }

        /// <summary>
        /// Path steps built from the attribute names; each must stay in step with its constant.
        /// </summary>
        public static readonly GEst.Expression.StepString siaXsdPath = new GEst.Expression.StepString(aXsdPath);
        public static readonly GEst.Expression.StepString siaXmlBulkPath = new GEst.Expression.StepString(aXmlBulkPath);

        /// <summary>
        /// Возвращает экземпляр объекта IES.NSI_UPDATE_XML
        /// </summary>
        /// <param name="isNew">Если true, будет создан новый объект, иначе объект будет в состоянии ReadOnly</param>
        /// <returns>Новый экземпляр объкта IES.NSI_UPDATE_XML</returns>
        public static new NSI_UPDATE_XML GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment the global instance factory is used, otherwise the apartment
            // builds the object so it belongs to that collection.
            if (apartment == null)
                return (NSI_UPDATE_XML)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (NSI_UPDATE_XML)apartment.GetInstance(_Entity, isNew);
        }
        
        /// <summary>
        /// Возвращает экземпляр объекта IES.NSI_UPDATE_XML
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта IES.NSI_UPDATE_XML</returns>
        public static new NSI_UPDATE_XML GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Same choice of factory as above, but the object is looked up by primary key instead
            // of created.
            if (apartment == null)
                return (NSI_UPDATE_XML)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (NSI_UPDATE_XML)apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Sets the XML defaults after the base defaults.
        /// </summary>
        protected override void Initialize()
        {
            // Must come first so that the row-skip default below overwrites the base value.
            base.Initialize();
            // XML updates skip no rows by default, whatever default the base class sets.
            SkipRowCount.Value = 0;
        }
    }

}
