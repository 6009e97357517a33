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
    /// Класс объекта IES.NSI_UPDATE_EXCEL Обновление справочника Excel Обновление справочника Excel
    /// </summary>
    [Serializable]
    public class NSI_UPDATE_EXCEL : NSI_UPDATE
    {
        /// <summary>
        /// Атрибут IsFirstRowAsColumnNames
        /// </summary>
        public const string aIsFirstRowAsColumnNames = "IsFirstRowAsColumnNames";
        /// <summary>
        /// Атрибут DetectColumnTypes
        /// </summary>
        public const string aDetectColumnTypes = "DetectColumnTypes";

        /// <summary>
        /// Human-readable name of this object type, kept apart from the type name used for lookup.
        /// </summary>
        public const string ObjectDescription = @"Обновление справочников Excel";
        /// <summary>
        /// Type name passed to the base constructor and to every GetInstance lookup, so it must
        /// match the registered object description exactly.
        /// </summary>
        public const string _Entity = "IES.NSI_UPDATE_EXCEL";

        /// <summary>
        /// Конструктор для создания объекта IES.NSI_UPDATE_EXCEL
        /// </summary>
        public NSI_UPDATE_EXCEL()
            : base(_Entity)
        { }
        
        /// <summary>
        /// Конструктор для создания объектов, наследующихся от IES.NSI_UPDATE_EXCEL
        /// </summary>
        /// <param name="DataName">Имя типа объектов IES.NSI_UPDATE_EXCEL</param>
        protected NSI_UPDATE_EXCEL(string DataName)
            : base(DataName)
        { }
        
        /// <summary>
        /// Конструктор для создания объекта IES.NSI_UPDATE_EXCEL при его чтении
        /// </summary>
        /// <param name="od">Описание объекта IES.NSI_UPDATE_EXCEL</param>
        /// <param name="apartment">Коллекция</param>
        /// <param name="pkValue">Значение первичного ключа объекта (необходимо указывать, если исходный объект был с первичным ключом)</param>
        protected NSI_UPDATE_EXCEL(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        { }
        
        /// <summary>
        /// Конструктор для сериализации контейнера
        /// </summary>
        protected NSI_UPDATE_EXCEL(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        
        /// <summary>
        /// Called when an existing object is read; it must return this class so the casts in
        /// GetInstance succeed.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            //Загружаем объект с диска
            return new NSI_UPDATE_EXCEL(od, apartment, pkValue);
        }
        /// <summary>
        /// Called for a new object; it passes DataName on so that a subclass keeps its own type
        /// name.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            //Создаем новый объект
            return new NSI_UPDATE_EXCEL(DataName);
        }
        /// <summary>
        /// Атрибут IsFirstRowAsColumnNames
        /// </summary>
        public GEst.Common.Fields.BoolField IsFirstRowAsColumnNames
        {
            // Flag field, given its default in Initialize below.
            get { return (GEst.Common.Fields.BoolField)Fields[aIsFirstRowAsColumnNames]; }
        }
        /// <summary>
        /// Атрибут DetectColumnTypes
        /// </summary>
        public GEst.Common.Fields.BoolField DetectColumnTypes
        {
            get { return (GEst.Common.Fields.BoolField)Fields[aDetectColumnTypes]; }
        }

        /// <summary>
        /// Path steps built from the attribute names; each must stay in step with its constant.
        /// </summary>
        public static readonly GEst.Expression.StepString siaIsFirstRowAsColumnNames = new GEst.Expression.StepString(aIsFirstRowAsColumnNames);
        public static readonly GEst.Expression.StepString siaDetectColumnTypes = new GEst.Expression.StepString(aDetectColumnTypes);

        /// <summary>
        /// Возвращает экземпляр объекта IES.NSI_UPDATE_EXCEL
        /// </summary>
        /// <param name="isNew">Если true, будет создан новый объект, иначе объект будет в состоянии ReadOnly</param>
        /// <returns>Новый экземпляр объкта IES.NSI_UPDATE_EXCEL</returns>
        public static new NSI_UPDATE_EXCEL GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment the global instance factory is used, otherwise the apartment
            // builds the object so it belongs to that collection.
            if (apartment == null)
                return (NSI_UPDATE_EXCEL)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (NSI_UPDATE_EXCEL)apartment.GetInstance(_Entity, isNew);
        }
        
        /// <summary>
        /// Возвращает экземпляр объекта IES.NSI_UPDATE_EXCEL
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта IES.NSI_UPDATE_EXCEL</returns>
        public static new NSI_UPDATE_EXCEL GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Same choice of factory as above, but the object is looked up by primary key instead
            // of created.
            if (apartment == null)
                return (NSI_UPDATE_EXCEL)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (NSI_UPDATE_EXCEL)apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Sets Excel defaults: bulk load on, and both the header-row flag and column type
        /// detection off until they are set on the object.
        /// </summary>
        protected override void Initialize()
        {
            // The base defaults must be set first so the assignments below take effect over them.
            base.Initialize();
            IsBulkLoad.Value = true;
            // Both flags default to false, so a new Excel update treats the first row as data and
            // does not detect column types unless told to.
            DetectColumnTypes.Value = false;
            IsFirstRowAsColumnNames.Value = false;
        }
    }

}
