/*
 * Defines a tariff calculation function history record. It is an entity that keeps most of
 * TARIFF_VALUE_GROUP's fields under the same names, holds TariffValueGroupID as a plain Guid field
 * rather than a link, and adds links to a change type and a changeset. It is created or loaded
 * through GetInstance and built by the KernelGetObject overrides. Every value is read through the
 * Fields collection by name. It overrides no initialisation, validation, required-attribute or
 * command logic, so all of that comes from IESDataObject.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using RaldaVia.Common;
using RaldaVia.Entities;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;


namespace IXRARIX.Entities
{
#region Entity
    /// <summary>
    /// Функция расчёта тарифа - История
    /// </summary>
    [Serializable]
    public class TARIFF_VALUE_GROUP_HISTORY: IESDataObject
    {
        /// <summary>
        /// Имя идентификатора
        /// </summary>
        public const string aHistoryID = "HistoryID";
        /// <summary>
        /// TariffValueGroupID is held as a Guid value rather than a link, so this class never
        /// resolves it to a TARIFF_VALUE_GROUP object.
        /// </summary>
        public const string aTariffValueGroupID = "TariffValueGroupID";
        /// <summary>
        /// Мнемокод
        /// </summary>
        public const string aName = "Name";
        public const string aCalcLexem = "CalcLexem";
        public const string aConditionLexem = "ConditionLexem";
        /// <summary>
        /// The name is AttrName, singular, unlike the group's AttrNames, so code moving values
        /// between the two entities must map this name explicitly. ValidateLexem and
        /// ParametersPaths have no counterpart here.
        /// </summary>
        public const string aAttrName = "AttrName";
        public const string aTariffParameters = "TariffParameters";
        /// <summary>
        /// Приоритет
        /// </summary>
        public const string aPriority = "Priority";
        /// <summary>
        /// Описание
        /// </summary>
        public const string aGroupDescription = "GroupDescription";
        /// <summary>
        /// TariffAgreement and Entities mirror the group's links; ChangeType and Changeset exist
        /// only here, and there is no TariffValueCondition link.
        /// </summary>
        public const string pTariffAgreement = "TariffAgreement";
        public const string pEntities = "Entities";
        public const string pChangeType = "ChangeType";
        public const string pChangeset = "Changeset";
        
        /// <summary>
        /// Описание набора данных
        /// </summary>
        public const string ObjectDescription = "Функция расчёта тарифа - История";
        /// <summary>
        /// Сущность Функция расчёта тарифа - История
        /// </summary>
        public const string _Entity = "IES.TARIFF_VALUE_GROUP_HISTORY";
        
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        public TARIFF_VALUE_GROUP_HISTORY(): base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        protected TARIFF_VALUE_GROUP_HISTORY(string DataName): base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор объекта (внутренний)
        /// </summary>
        protected TARIFF_VALUE_GROUP_HISTORY(IObjectDescription od, Apartment apartment, Object pkValue): 
            base(od, apartment, pkValue)
        {
        }
        
        #region Serialization
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        protected TARIFF_VALUE_GROUP_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion
                
        /// <summary>
        /// Перегрузка метода GetObject для получения объектов производных от BaseObject 
        /// </summary>
        /// <param name="od">Описание набора данных</param>
        /// <param name="apartment">Подразделение объекта</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        /// <returns>Объект содержащий данные по id</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returning the concrete type lets the casts in GetInstance yield this class.
            return new TARIFF_VALUE_GROUP_HISTORY(od, apartment, pkValue);
        }
	
        /// <summary>
        /// Перегрузка метода GetObject для получения пустого объекта
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new TARIFF_VALUE_GROUP_HISTORY(DataName);
        }
        
        #region Поля
        /// <summary>
        /// HistoryID is an IntField, while the group identifier TariffValueGroupID stays a Guid.
        /// </summary>
        public IntField HistoryID {get { return ((IntField)Fields[aHistoryID]); }}
        public GuidField TariffValueGroupID {get { return ((GuidField)Fields[aTariffValueGroupID]); }}
        /// <summary>
        /// Мнемокод
        /// </summary>
        public StringField Name {get { return ((StringField)Fields[aName]); }}
        public StringField CalcLexem {get { return ((StringField)Fields[aCalcLexem]); }}
        public StringField ConditionLexem {get { return ((StringField)Fields[aConditionLexem]); }}
        public StringField AttrName {get { return ((StringField)Fields[aAttrName]); }}
        public StringField TariffParameters {get { return ((StringField)Fields[aTariffParameters]); }}
        /// <summary>
        /// Приоритет
        /// </summary>
        public IntField Priority {get { return ((IntField)Fields[aPriority]); }}
        /// <summary>
        /// Описание
        /// </summary>
        public StringField GroupDescription {get { return ((StringField)Fields[aGroupDescription]); }}
        #endregion

        #region Связи
        /// <summary>
        /// Ссылка 
        /// </summary>
        public TARIFF_AGREEMENT TariffAgreement
        {
            get { return ((TARIFF_AGREEMENT)Fields[pTariffAgreement].Value); }
            set { Fields[pTariffAgreement].Value = value; }
        }

        /// <summary>
        /// Ссылка 
        /// </summary>
        public ENTITIES Entities
        {
            get { return ((ENTITIES)Fields[pEntities].Value); }
            set { Fields[pEntities].Value = value; }
        }

        /// <summary>
        /// Тип действия с данными в истории изменений
        /// </summary>
        public ENUMS ChangeType
        {
            // ChangeType is a plain ENUMS reference; this class does not restrict which value is
            // assigned.
            get { return ((ENUMS)Fields[pChangeType].Value); }
            set { Fields[pChangeType].Value = value; }
        }

        /// <summary>
        /// Ссылка на сет изменений
        /// </summary>
        public CHANGESET Changeset
        {
            // The setter only writes the field value; nothing in this class checks the changeset.
            get { return ((CHANGESET)Fields[pChangeset].Value); }
            set { Fields[pChangeset].Value = value; }
        }
        #endregion

        #region Методы

		/// <summary>
		/// Получить объект Функция расчёта тарифа - История
		/// </summary>
		public new static TARIFF_VALUE_GROUP_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no Apartment the record comes from BaseObject's lookup, otherwise from the
			// given Apartment; isNew is passed through.
			if (apartment == null)
				return (TARIFF_VALUE_GROUP_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			return (TARIFF_VALUE_GROUP_HISTORY)apartment.GetInstance(_Entity, isNew);
		}
        /// <summary>
        /// Получить объект Функция расчёта тарифа - История из хранилища
        /// </summary>
        public new static TARIFF_VALUE_GROUP_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads an existing record by primary key, using the same Apartment rule.
			if (apartment == null)
				return (TARIFF_VALUE_GROUP_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			return (TARIFF_VALUE_GROUP_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}
        #endregion
		
		#region Verification

        /// <summary>
        /// These path steps are available to callers building attribute paths or error keys; this
        /// class itself has no override that uses them.
        /// </summary>
        public static readonly StepString
            siaHistoryID = new StepString(aHistoryID),
            siaTariffValueGroupID = new StepString(aTariffValueGroupID),
            siaName = new StepString(aName),
            siaCalcLexem = new StepString(aCalcLexem),
            siaConditionLexem = new StepString(aConditionLexem),
            siaAttrName = new StepString(aAttrName),
            siaTariffParameters = new StepString(aTariffParameters),
            siaPriority = new StepString(aPriority),
            siaGroupDescription = new StepString(aGroupDescription),
            sipTariffAgreement = new StepString(pTariffAgreement),
            sipEntities = new StepString(pEntities),
            sipChangeType = new StepString(pChangeType),
            sipChangeset = new StepString(pChangeset);

        #endregion
    }
#endregion
}
