using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Критерии поиска - история
    /// </summary>
    [Serializable]
    public class SEARCH_CRITERIA_RECORD : IESDataObject
    {
        /// <summary>
        /// ImportRecordName holds a copy of the linked import record's ProcessName. The ImportLog
        /// setter keeps it in step.
        /// </summary>
        public const string
            aSearchCriteriaRecordID = "SearchCriteriaRecordID",
            aImportRecordName = "ImportRecordName";

        /// <summary>
        /// The prefix p marks a reference to another object.
        /// </summary>
        public const string
            pSearchCriteria = "SearchCriteria",
            pImportLog = "ImportLog";

        public const string
            ObjectDescription = @"Критерии поиска - история",
            _Entity = @"IES.SEARCH_CRITERIA_RECORD";

        /// <summary>
        /// Создает новый объект типа <see cref="SEARCH_CRITERIA_RECORD"/>
        /// </summary>
        public SEARCH_CRITERIA_RECORD()
            : base(_Entity)
        {

        }

        /// <summary>
        /// Создает новый объект типа <see cref="SEARCH_CRITERIA_RECORD"/> с указанным набором данных.
        /// </summary>
        /// <param name="DataName">Имя набора данных, которому принадлежит объект.</param>
        protected SEARCH_CRITERIA_RECORD(System.String DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// KernelGetObject uses this constructor to build an instance for a given description,
        /// apartment and key.
        /// </summary>
        protected SEARCH_CRITERIA_RECORD(IObjectDescription od, Apartment apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="SEARCH_CRITERIA_RECORD"/> сериализованными данными.
        /// </summary>
        /// <param name="info">Объект <see cref="T:System.Runtime.Serialization.SerializationInfo"/>, содержащий сериализованные данные, необходимые для инициализации нового экземпляра.</param>
        /// <param name="context">Объект <see cref="T:System.Runtime.Serialization.StreamingContext"/>, содержащий контекстную информацию, связанную с сериализацией.</param>
        protected SEARCH_CRITERIA_RECORD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new SEARCH_CRITERIA_RECORD(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new SEARCH_CRITERIA_RECORD(base.DataName);
        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.GuidField" /> - описатель поля объекта <see cref="SEARCH_CRITERIA_RECORD"/> для атрибута SearchCriteriaRecordID.
        /// </summary>
        public GEst.Common.Fields.GuidField SearchCriteriaRecordID
        {
            get
            {
                return (GEst.Common.Fields.GuidField)base.Fields[SEARCH_CRITERIA_RECORD.aSearchCriteriaRecordID];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="SEARCH_CRITERIA_RECORD"/> для атрибута ImportRecordName.
        /// </summary>
        public GEst.Common.Fields.StringField ImportRecordName
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[SEARCH_CRITERIA_RECORD.aImportRecordName];
            }

        }

        /// <summary>
        /// Получает или задает значение ссылки типа <see cref="SEARCH_CRITERIA"/>
        /// </summary>
        public SEARCH_CRITERIA SearchCriteria
        {
            get
            {
                // When no criteria are linked, the cast of a null Value yields null. A different
                // object type throws.
                return (SEARCH_CRITERIA)base.Fields[SEARCH_CRITERIA_RECORD.pSearchCriteria].Value;
            }

            set
            {
                // Assigning null clears the link.
                base.Fields[SEARCH_CRITERIA_RECORD.pSearchCriteria].Value = value;
            }
        }

        /// <summary>
        /// Возвращает экземпляр объекта SEARCH_CRITERIA_RECORD.
        /// </summary>
        public new static SEARCH_CRITERIA_RECORD GetInstance(System.Boolean isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (SEARCH_CRITERIA_RECORD)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (SEARCH_CRITERIA_RECORD)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Возвращает экземпляр объекта SEARCH_CRITERIA_RECORD.
        /// </summary>
        public new static SEARCH_CRITERIA_RECORD GetInstance(System.Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (SEARCH_CRITERIA_RECORD)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (SEARCH_CRITERIA_RECORD)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Получает или задает значение ссылки типа <see cref="IMPORT_RECORD"/>
        /// </summary>
        public IMPORT_RECORD ImportLog
        {
            get
            {
                // `as` yields null instead of throwing when the stored value is not an
                // IMPORT_RECORD.
                return GetAttribute(sipImportLog) as IMPORT_RECORD;
            }

            set
            {
                IMPORT_RECORD val;

                // The name copy is written before the link itself. This keeps ImportRecordName
                // matching the record assigned here.
                if (value != null)
                {
                    val = value;
                    // ProcessName.Value is read from the given record at assignment time. Later
                    // changes to that record are not copied over.
                    SetAttribute(siaImportRecordName, val.ProcessName.Value);
                }
                else
                {
                    // Clearing the link also clears the copied name, so a stale name never remains
                    // without a record.
                    SetAttribute(siaImportRecordName, null);
                }

                // The link is stored through the expression path, the same path the getter reads.
                SetAttribute(sipImportLog, value);
            }
        }

        /// <summary>
        /// Путь к атрибуту объекта SearchCriteriaRecordID.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaSearchCriteriaRecordID = new GEst.Expression.StepString("SearchCriteriaRecordID");

        /// <summary>
        /// Путь к атрибуту объекта ImportRecordName.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaImportRecordName = new GEst.Expression.StepString("ImportRecordName");

        /// <summary>
        /// Путь к ссылке SearchCriteria.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString sipSearchCriteria = new GEst.Expression.StepString("SearchCriteria");

        /// <summary>
        /// Путь к ссылке ImportLog.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString sipImportLog = new GEst.Expression.StepString("ImportLog");

    }

}
