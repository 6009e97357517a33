/*
 * Child item of a batch unload that links an EXPORT_TABLE, bound to
 * IES.REPORT_UNLOAD_EXPORT_TABLE. REPORT_UNLOAD.CollectUserQueryOperands reads the linked table's
 * condition, sort attributes, group-by paths and file-name attributes from such items. In an
 * export unload, this item's own Condition takes precedence over the table's condition.
 */
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Таблица экспорта пакетной выгрузки
    /// </summary>
    [global::System.Serializable()]
    public class REPORT_UNLOAD_EXPORT_TABLE : REPORT_UNLOAD_ITEM
    {
        #region Собственные объекты
        /// <summary>
        /// Step template for the ExportTable link. REPORT_UNLOAD.GetRequiredAttributes uses it
        /// after a StepAs on this entity to fetch the table attributes.
        /// </summary>
        public static readonly StepString sipExportTable = new StepString(pExportTable);
        #endregion

        public const string pExportTable = "ExportTable";
        /// <summary>
        /// Таблица экспорта пакетной выгрузки
        /// </summary>
        public const string ObjectDescription = "Таблица экспорта пакетной выгрузки";
        /// <summary>
        /// Hides the base item entity name. REPORT_UNLOAD's StepAs paths also use this value to
        /// select these items in the child collection.
        /// </summary>
        public new const string _Entity = "IES.REPORT_UNLOAD_EXPORT_TABLE";

        #region Конструкторы, методы создания экземпляра класса

        /// <summary>
        /// Goes through the base DataName constructor with this entity name.
        /// </summary>
        public REPORT_UNLOAD_EXPORT_TABLE() : base(_Entity)
        {
        }

        protected REPORT_UNLOAD_EXPORT_TABLE(string DataName) : base(DataName)
        {
        }

        protected REPORT_UNLOAD_EXPORT_TABLE(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected REPORT_UNLOAD_EXPORT_TABLE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns this type so the item type checks in REPORT_UNLOAD.CollectUserQueryOperands
        /// match items loaded by the framework.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new REPORT_UNLOAD_EXPORT_TABLE(od, apartment, pkValue);
        }

        /// <summary>
        /// Создает и возвращает экземпляр класса
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            return new REPORT_UNLOAD_EXPORT_TABLE(this.DataName);
        }

        #endregion

        #region методы доступа к атрибутам
        /// <summary>
        /// The getter casts the field's Value to EXPORT_TABLE. CollectUserQueryOperands reads it
        /// directly, so it is expected to be set on these items.
        /// </summary>
        public EXPORT_TABLE ExportTable
        {
            get { return (EXPORT_TABLE)Fields[pExportTable].Value; }
            set { Fields[pExportTable].Value = value; }
        }
        #endregion

        /// <summary>
        /// Метод создания экземпляра класса "Таблица экспорта пакетной выгрузки"
        /// </summary>
        public static new REPORT_UNLOAD_EXPORT_TABLE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Same apartment-or-static factory choice as the other unload entities, cast to this
            // type.
            if (apartment is null)
                return (REPORT_UNLOAD_EXPORT_TABLE)BaseObject.GetInstance(_Entity, isNew);
            return (REPORT_UNLOAD_EXPORT_TABLE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Метод загрузки экземпляра класса "Таблица экспорта пакетной выгрузки" по первичному ключу
        /// </summary>
        public new static REPORT_UNLOAD_EXPORT_TABLE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment is null)
                return (REPORT_UNLOAD_EXPORT_TABLE)BaseObject.GetInstance(_Entity, primaryKey);
            return (REPORT_UNLOAD_EXPORT_TABLE)apartment.GetInstance(_Entity, primaryKey);
        }
    }
}
