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
    /// Класс объекта IES.NSI_UPDATE_DBF Обновление справочника DBF Обновление справочника DBF
    /// </summary>
    [Serializable]
    public class NSI_UPDATE_DBF : NSI_UPDATE
    {
        /// <summary>
        /// Human-readable name of this object type, kept apart from the type name used for lookup.
        /// </summary>
        public const string ObjectDescription = @"Обновление справочников DBF";
        /// <summary>
        /// Type name passed to the base constructor and to every GetInstance lookup, so it must
        /// match the registered object description exactly.
        /// </summary>
        public const string _Entity = "IES.NSI_UPDATE_DBF";

        /// <summary>
        /// Конструктор для создания объекта IES.NSI_UPDATE_DBF
        /// </summary>
        public NSI_UPDATE_DBF()
            : base(_Entity)
        { }
        
        /// <summary>
        /// Конструктор для создания объектов, наследующихся от IES.NSI_UPDATE_DBF
        /// </summary>
        /// <param name="DataName">Имя типа объектов IES.NSI_UPDATE_DBF</param>
        protected NSI_UPDATE_DBF(string DataName)
            : base(DataName)
        { }
        
        /// <summary>
        /// Конструктор для создания объекта IES.NSI_UPDATE_DBF при его чтении
        /// </summary>
        /// <param name="od">Описание объекта IES.NSI_UPDATE_DBF</param>
        /// <param name="apartment">Коллекция</param>
        /// <param name="pkValue">Значение первичного ключа объекта (необходимо указывать, если исходный объект был с первичным ключом)</param>
        protected NSI_UPDATE_DBF(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        { }
        
        /// <summary>
        /// Конструктор для сериализации контейнера
        /// </summary>
        protected NSI_UPDATE_DBF(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        
        /// <summary>
        /// Called when an existing object is read; it must return this class so the casts in
        /// GetInstance succeed.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            //Загружаем объект с диска
            return new NSI_UPDATE_DBF(od, apartment, pkValue);
        }
        /// <summary>
        /// Called for a new object; it passes DataName on so that a subclass keeps its own type
        /// name.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            //Создаем новый объект
            return new NSI_UPDATE_DBF(DataName);
        }

        /// <summary>
        /// Возвращает экземпляр объекта IES.NSI_UPDATE_DBF
        /// </summary>
        /// <param name="isNew">Если true, будет создан новый объект, иначе объект будет в состоянии ReadOnly</param>
        /// <returns>Новый экземпляр объкта IES.NSI_UPDATE_DBF</returns>
        public static new NSI_UPDATE_DBF GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment the global instance factory is used, otherwise the apartment
            // builds the object so it belongs to that collection.
            if (apartment == null)
                return (NSI_UPDATE_DBF)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (NSI_UPDATE_DBF)apartment.GetInstance(_Entity, isNew);
        }
        
        /// <summary>
        /// Возвращает экземпляр объекта IES.NSI_UPDATE_DBF
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта IES.NSI_UPDATE_DBF</returns>
        public static new NSI_UPDATE_DBF GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Same choice of factory as above, but the object is looked up by primary key instead
            // of created.
            if (apartment == null)
                return (NSI_UPDATE_DBF)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (NSI_UPDATE_DBF)apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Sets the default values for a DBF update over those set by the base class.
        /// </summary>
        protected override void Initialize()
        {
            // The base defaults must be set first, because the two assignments below overwrite
            // them.
            base.Initialize();
            // DBF updates are bulk loaded by default.
            IsBulkLoad.Value = true;
            // Default database name for DBF updates; the base value is replaced.
            SQLDbName.Value = "VCIMPORT";
        }
    }

}
