/*
 * Specializes the batch unload for a data export setting, bound to IES.REPORT_UNLOAD_EXPORT. It
 * exposes the linked EXPORT_DATA object and adds that link to the required-attribute list. As a
 * result, a fetch in REPORT_UNLOAD.CollectUserQueryOperands loads the link before that method
 * hands it to EXPORT_DATA.CollectUserQueryOperands. Unlike the base class, it defines the standard
 * command set.
 */
using ZENDATRA.Entities;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using System;
using System.Runtime.Serialization;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Пакетная выгрузка по настройке экспорта данных
    /// </summary>
    [global::System.Serializable()]
    public class REPORT_UNLOAD_EXPORT : REPORT_UNLOAD
    {
        #region Шаблоны OID-объектов
        /// <summary>
        /// Step template for the ExportData link, used as a fetch path in GetRequiredAttributes.
        /// </summary>
        public static readonly StepString sipExportData = new StepString(pExportData);
        #endregion

        #region Имена атрибутов и коллекций дочерних объектов (для вызова методов в стиле Fluent)
        public const string pExportData = "ExportData";
        #endregion

        /// <summary>
        /// Пакетная выгрузка по настройке экспорта данных
        /// </summary>
        public const string ObjectDescription = "Пакетная выгрузка по настройке экспорта данных";
        /// <summary>
        /// Hides the base entity name, so this class's constructors and GetInstance overloads
        /// resolve IES.REPORT_UNLOAD_EXPORT.
        /// </summary>
        public new const string _Entity = "IES.REPORT_UNLOAD_EXPORT";

        #region Конструкторы, методы создания экземпляра класса

        /// <summary>
        /// Goes through the base DataName constructor with this class's entity name rather than the
        /// base one.
        /// </summary>
        public REPORT_UNLOAD_EXPORT() : base(_Entity)
        {
        }

        protected REPORT_UNLOAD_EXPORT(string DataName) : base(DataName)
        {
        }

        protected REPORT_UNLOAD_EXPORT(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected REPORT_UNLOAD_EXPORT(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns this subclass so objects loaded through the framework have the export type. The
        /// export case in REPORT_UNLOAD.CollectUserQueryOperands relies on that type.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new REPORT_UNLOAD_EXPORT(od, apartment, pkValue);
        }

        /// <summary>
        /// Создает и возвращает экземпляр класса
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            return new REPORT_UNLOAD_EXPORT(this.DataName);
        }

        #endregion

        #region методы доступа к атрибутам
        /// <summary>
        /// Reads and writes the linked object through the field's Value. The getter casts it, so a
        /// value of another type throws.
        /// </summary>
        public EXPORT_DATA ExportData
        {
            get { return (EXPORT_DATA)Fields[pExportData].Value; }
            set { Fields[pExportData].Value = value; }
        }
        #endregion

        /// <summary>
        /// Метод создания экземпляра класса "Пакетная выгрузка по настройке экспорта данных"
        /// </summary>
        public new static REPORT_UNLOAD_EXPORT GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Same apartment-or-static factory choice as the base class, cast to this type.
            if (apartment is null)
                return (REPORT_UNLOAD_EXPORT)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            return (REPORT_UNLOAD_EXPORT)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Метод загрузки экземпляра класса "Пакетная выгрузка по настройке экспорта данных" по первичному ключу
        /// </summary>
        public new static REPORT_UNLOAD_EXPORT GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment is null)
                return (REPORT_UNLOAD_EXPORT)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (REPORT_UNLOAD_EXPORT)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Appends the ExportData link after the base paths, so a single fetch loads the item
        /// attributes and the export setting together.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            var result = base.GetRequiredAttributes(context);
            switch (context)
            {
                case ReportUnloadRequiredAttributes c:
                    result.Add(sipExportData);
                    break;
            }
            return result;
        }

        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // When no target object is passed, the standard commands are built for this unload
            // itself.
            RaldaViaDataObject.CreateStandardCommands(collection, bo ?? this, context, requestType);
        }
    }
}
