using System;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using RaldaVia.Entities;
using System.Runtime.Serialization;
namespace WELTELIN.Entities
{
	//****************************************
	/// <summary>
	/// Сведения по номерам домов улиц городов и населенных пунктов
	/// </summary>
	[Serializable]
	public partial class HOUSES: WELTELINDataObject
	{
       #region Статические Названия Полей и Таблиц
			
			/// <summary>
            /// Уникальный идентификатор записи.
            /// Ключевое поле.
			/// </summary>
			public const string aID = "ID";
			/// <summary>
            /// Id Адресного объекта (уникальный)
			/// </summary>
			public const string aOBJECTID = "OBJECTID";
			/// <summary>
            /// Глобальный уникальный идентификатор
			/// </summary>
			public const string aOBJECTGUID = "OBJECTGUID";
			/// <summary>
            /// Основной номер дома
			/// </summary>
			public const string aHOUSENUM = "HOUSENUM";
			/// <summary>
            /// Дополнительный номер дома 1
			/// </summary>
			public const string aADDNUM1 = "ADDNUM1";
			/// <summary>
            /// Дополнительный номер дома 2
			/// </summary>
			public const string aADDNUM2 = "ADDNUM2";
			/// <summary>
            /// Основной тип дома
			/// </summary>
			public const string aHOUSETYPE = "HOUSETYPE";
			/// <summary>
            /// Дополнительный тип дома 1
			/// </summary>
			public const string aADDTYPE1 = "ADDTYPE1";
			/// <summary>
            /// Дополнительный тип дома 2
			/// </summary>
			public const string aADDTYPE2 = "ADDTYPE2";
			/// <summary>
            /// Статус действия над записью – причина появления записи
            /// (см. Приложение 1).
			/// </summary>
			public const string aOPERTYPEID = "OPERTYPEID";
			/// <summary>
            /// Дата внесения(обновления) записи
			/// </summary>
			public const string aUPDATEDATE = "UPDATEDATE";
			/// <summary>
            /// Начало действия записи
			/// </summary>
			public const string aSTARTDATE = "STARTDATE";
			/// <summary>
            /// Окончание действия записи
			/// </summary>
			public const string aENDDATE = "ENDDATE";
			/// <summary>
            /// Статус актуальности
            /// Актуальный адрес ФИАС. см. OperTypeId
			/// </summary>
			public const string aISACTUAL = "ISACTUAL";
			/// <summary>
            /// Признак действующего адресного объекта
			/// </summary>
			public const string aISACTIVE = "ISACTIVE";
			/// <summary>
            /// Почтовый индекс
			/// </summary>
			public const string aPostalCode = "PostalCode";
			/// <summary>
			/// Полное имя объекта
			/// </summary>
			public const string ObjectDescription = "Сведения по номерам домов улиц городов и населенных пунктов";
        	/// <summary>
        	/// Имя Типизированной сущности
        	/// </summary>
        	public const string _Entity = "WELTELIN.HOUSES";
        #endregion

        /// <summary>
        /// Creates a new record bound to WELTELIN.HOUSES through _Entity.
        /// </summary>
        public HOUSES():
           base(_Entity)
        { }

        /// <summary>
        /// Keeps the given entity name; the parameterless KernelGetObject passes DataName here.
        /// </summary>
        protected HOUSES(string DataName) : 
           base(DataName)
		{}
		
        /// <summary>
        /// Used to materialise an existing row from its description, apartment and primary key.
        /// </summary>
        protected HOUSES(IObjectDescription od, Apartment apartment, object pkValue) : 
           base(od, apartment, pkValue)
		{}
		
        /// <summary>
        /// Deserialization constructor for the [Serializable] type; it must stay for saved objects
        /// to be restored.
        /// </summary>
        protected HOUSES(SerializationInfo info, StreamingContext context): 
           base(info, context)
		{}

        /// <summary>
        /// Factory hook so that rows loaded by key come back as HOUSES objects.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new HOUSES(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Returns an empty object on the same entity name as this instance.
            return new HOUSES(DataName);
        }

        #region Типизированные свойства

        /// <summary>
        /// Уникальный идентификатор записи.
        /// Ключевое поле.
        /// </summary>
        public LongField ID
        {
            // ID and OBJECTID are long fields. Passing an int key where a long is expected depends
            // on how the base layer converts values.
            get { return (LongField)Fields[aID]; }
        }
        /// <summary>
        /// Id Адресного объекта (уникальный)
        /// </summary>
        public LongField OBJECTID
        {
            // Each accessor casts the field found under its constant; if the described type
            // differs, the cast throws InvalidCastException.
            get { return (LongField)Fields[aOBJECTID]; }
        }
        /// <summary>
        /// Глобальный уникальный идентификатор
        /// </summary>
        public GuidField OBJECTGUID
        {
            get { return (GuidField)Fields[aOBJECTGUID]; }
        }
        /// <summary>
        /// Основной номер дома
        /// </summary>
        public StringField HOUSENUM
        {
            get { return (StringField)Fields[aHOUSENUM]; }
        }
        /// <summary>
        /// Дополнительный номер дома 1
        /// </summary>
        public StringField ADDNUM1
        {
            get { return (StringField)Fields[aADDNUM1]; }
        }
        /// <summary>
        /// Дополнительный номер дома 2
        /// </summary>
        public StringField ADDNUM2
        {
            get { return (StringField)Fields[aADDNUM2]; }
        }
        /// <summary>
        /// Основной тип дома
        /// </summary>
        public IntField HOUSETYPE
        {
            // HOUSETYPE, ADDTYPE1 and ADDTYPE2 hold integer type codes, the same field type as
            // HOUSE_TYPES.ID.
            get { return (IntField)Fields[aHOUSETYPE]; }
        }
        /// <summary>
        /// Дополнительный тип дома 1
        /// </summary>
        public IntField ADDTYPE1
        {
            get { return (IntField)Fields[aADDTYPE1]; }
        }
        /// <summary>
        /// Дополнительный тип дома 2
        /// </summary>
        public IntField ADDTYPE2
        {
            get { return (IntField)Fields[aADDTYPE2]; }
        }
        /// <summary>
        /// Статус действия над записью – причина появления записи
        /// (см. Приложение 1).
        /// </summary>
        public IntField OPERTYPEID
        {
            get { return (IntField)Fields[aOPERTYPEID]; }
        }
        /// <summary>
        /// Дата внесения(обновления) записи
        /// </summary>
        public DateTimeField UPDATEDATE
        {
            get { return (DateTimeField)Fields[aUPDATEDATE]; }
        }
        /// <summary>
        /// Начало действия записи
        /// </summary>
        public DateTimeField STARTDATE
        {
            get { return (DateTimeField)Fields[aSTARTDATE]; }
        }
        /// <summary>
        /// Окончание действия записи
        /// </summary>
        public DateTimeField ENDDATE
        {
            get { return (DateTimeField)Fields[aENDDATE]; }
        }
        /// <summary>
        /// Статус актуальности
        /// Актуальный адрес ФИАС. см. OperTypeId
        /// </summary>
        public BoolField ISACTUAL
        {
            // ISACTUAL and ISACTIVE are separate boolean flags; one does not set the other.
            get { return (BoolField)Fields[aISACTUAL]; }
        }
        /// <summary>
        /// Признак действующего адресного объекта
        /// </summary>
        public BoolField ISACTIVE
        {
            get { return (BoolField)Fields[aISACTIVE]; }
        }
        /// <summary>
        /// Почтовый индекс
        /// </summary>
        public StringField PostalCode
        {
            get { return (StringField)Fields[aPostalCode]; }
        }
        #endregion

        /// <summary>
        /// Typed replacement for the base static factory. A null apartment uses the base static
        /// GetInstance; otherwise the apartment's factory is used.
        /// </summary>
        public new static HOUSES GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (HOUSES)GetInstance(_Entity, isNew);
			return (HOUSES)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key under the same apartment rule.
        /// </summary>
        public new static HOUSES GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (HOUSES)GetInstance(_Entity, primaryKey);
			return (HOUSES)apartment.GetInstance(_Entity, primaryKey);
		}

        #region Типизированные выражения StepString
        /// <summary>
        /// These literals must match the a-constants above. A mismatch makes query expressions
        /// refer to a nonexistent field.
        /// </summary>
        public static readonly StepString siaID = new StepString("ID");
        public static readonly StepString siaOBJECTID = new StepString("OBJECTID");
        public static readonly StepString siaOBJECTGUID = new StepString("OBJECTGUID");
        public static readonly StepString siaHOUSENUM = new StepString("HOUSENUM");
        public static readonly StepString siaADDNUM1 = new StepString("ADDNUM1");
        public static readonly StepString siaADDNUM2 = new StepString("ADDNUM2");
        public static readonly StepString siaHOUSETYPE = new StepString("HOUSETYPE");
        public static readonly StepString siaADDTYPE1 = new StepString("ADDTYPE1");
        public static readonly StepString siaADDTYPE2 = new StepString("ADDTYPE2");
        public static readonly StepString siaOPERTYPEID = new StepString("OPERTYPEID");
        public static readonly StepString siaUPDATEDATE = new StepString("UPDATEDATE");
        public static readonly StepString siaSTARTDATE = new StepString("STARTDATE");
        public static readonly StepString siaENDDATE = new StepString("ENDDATE");
        public static readonly StepString siaISACTUAL = new StepString("ISACTUAL");
        public static readonly StepString siaISACTIVE = new StepString("ISACTIVE");
        public static readonly StepString siaPostalCode = new StepString("PostalCode");
        #endregion

	}
}
