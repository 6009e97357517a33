using System;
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
    /// Договор
    /// </summary>
    [Serializable]
    public class CONTRACT: IESDataObject
    {
        /// <summary>
        /// Имя идентификатора
        /// </summary>
        public const string aContractID = "ContractID";
        /// <summary>
        /// Номер
        /// </summary>
        public const string aNumber = "Number";
        /// <summary>
        /// Дата заключения
        /// </summary>
        public const string aIssueDate = "IssueDate";
        /// <summary>
        /// Срок действия
        /// </summary>
        public const string aValidThrough = "ValidThrough";
        /// <summary>
        /// Тип
        /// </summary>
        public const string chType = "Type";
        /// <summary>
        /// МО
        /// </summary>
        public const string pLpu = "Lpu";
        /// <summary>
        /// Контрагент
        /// </summary>
        public const string pContractor = "Contractor";
        
        /// <summary>
        /// Описание наборов данных
        /// </summary>
        public const string ObjectDescription = "Договор";
        /// <summary>
        /// Сущность Договор
        /// </summary>
        public const string _Entity = "IES.CONTRACT";
        
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        public CONTRACT(): base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        protected CONTRACT(string DataName): base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор объекта (внутренний)
        /// </summary>
        protected CONTRACT(IObjectDescription od, Apartment apartment, Object pkValue): 
            base(od, apartment, pkValue)
        {
        }
        
        #region Serialization
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        protected CONTRACT(SerializationInfo info, StreamingContext context) : base(info, context)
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
            return new CONTRACT(od, apartment, pkValue);
        }
	
        /// <summary>
        /// Перегрузка метода GetObject для получения пустого объекта
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new CONTRACT(DataName);
        }
        
        #region Поля
        /// <summary>
        /// Primary key of the contract.
        /// </summary>
        public GuidField ContractID {get { return ((GuidField)Fields[aContractID]); }}
        /// <summary>
        /// Номер
        /// </summary>
        public StringField Number {get { return ((StringField)Fields[aNumber]); }}
        /// <summary>
        /// Дата заключения
        /// </summary>
        public DateTimeField IssueDate {get { return ((DateTimeField)Fields[aIssueDate]); }}
        /// <summary>
        /// Срок действия
        /// </summary>
        public DateTimeField ValidThrough {get { return ((DateTimeField)Fields[aValidThrough]); }}
        #endregion

        #region Справочники
        public static class _Type
        {
            /// <summary>
            /// Codes stored in the Type choice field. Only these two are declared.
            /// </summary>
            public const int
                _548 = 548,
                _663 = 663;
        }
        /// <summary>
        /// Тип
        /// </summary>
        public ChoiceField Type { get{ return (ChoiceField)Fields[chType]; } }
        #endregion

        #region Связи
        /// <summary>
        /// Ссылка на 
        /// </summary>
        public LPU Lpu
        {
            // Medical organisation that is a party to the contract.
            get { return ((LPU)Fields[pLpu].Value); }
            set { Fields[pLpu].Value = value; }
        }

        /// <summary>
        /// Ссылка на 
        /// </summary>
        public CONTRACTOR Contractor
        {
            // Counterparty to the contract.
            get { return ((CONTRACTOR)Fields[pContractor].Value); }
            set { Fields[pContractor].Value = value; }
        }
        #endregion

        #region Методы

		/// <summary>
		/// Получить объект Договор
		/// </summary>
		public new static CONTRACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment, the instance is created through the global BaseObject factory.
			if (apartment == null)
				return (CONTRACT)BaseObject.GetInstance(_Entity, isNew);
			return (CONTRACT)apartment.GetInstance(_Entity, isNew);
		}
        /// <summary>
        /// Получить объект Договор из хранилища
        /// </summary>
        public new static CONTRACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (CONTRACT)BaseObject.GetInstance(_Entity, primaryKey);
			return (CONTRACT)apartment.GetInstance(_Entity, primaryKey);
		}
        #endregion
		
		#region Verification

        /// <summary>
        /// Path steps for the contract attributes and links, used to build paths and attach errors.
        /// </summary>
        public static readonly StepString
            siaContractID = new StepString(aContractID),
            siaNumber = new StepString(aNumber),
            siaIssueDate = new StepString(aIssueDate),
            siaValidThrough = new StepString(aValidThrough),
            sichType = new StepString(chType),
            sipLpu = new StepString(pLpu),
            sipContractor = new StepString(pContractor);

        #endregion
    }
#endregion
}
