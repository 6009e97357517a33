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
	/// Сведения по отдельным зданиям, сооружениям
	/// </summary>
	[Serializable]
	public partial class HOUSE: WELTELINDataObject
	{
       #region Статические Названия Полей и Таблиц
			
			/// <summary>
            /// Уникальный идентификатор записи дома
			/// </summary>
			public const string aHouseID = "HouseID";
			/// <summary>
            /// Глобальный уникальный идентификатор дома
			/// </summary>
			public const string aHouseGUID = "HouseGUID";
			/// <summary>
            /// Почтовый индекс
			/// </summary>
			public const string aPostalCode = "PostalCode";
			/// <summary>
            /// Код ИФНС ФЛ
			/// </summary>
			public const string aIFNSFL = "IFNSFL";
			/// <summary>
            /// Код территориального участка ИФНС ФЛ
			/// </summary>
			public const string aTERRIFNSFL = "TERRIFNSFL";
			/// <summary>
            /// Код ИФНС ЮЛ
			/// </summary>
			public const string aIFNSUL = "IFNSUL";
			/// <summary>
            /// Код территориального участка ИФНС ЮЛ
			/// </summary>
			public const string aTERRIFNSUL = "TERRIFNSUL";
			/// <summary>
            /// ОКАТО
			/// </summary>
			public const string aOKATO = "OKATO";
			/// <summary>
            /// ОКТМО
			/// </summary>
			public const string aOKTMO = "OKTMO";
			/// <summary>
            /// Дата  время внесения записи
			/// </summary>
			public const string aUpdateDate = "UpdateDate";
			/// <summary>
            /// Номер дома
			/// </summary>
			public const string aHouseNum = "HouseNum";
			/// <summary>
            /// Признак владения. Возможные значения: 0 - не определено;1 - владение;2 - дом;3 - домовладение
			/// </summary>
			public const string aESTSTATUS = "ESTSTATUS";
			/// <summary>
            /// Номер корпуса
			/// </summary>
			public const string aBUILDNUM = "BUILDNUM";
			/// <summary>
            /// Номер строения
			/// </summary>
			public const string aStrucNum = "StrucNum";
			/// <summary>
            /// Признак строения. Возможные значения: 0 - не определено;1 - строение;2 - сооружение;3 - литер
			/// </summary>
			public const string aStrStatus = "StrStatus";
			/// <summary>
            /// Глобальный уникальный идентификатор записи-родителя (улицы или населенного пункта)
			/// </summary>
			public const string aAOGUID = "AOGUID";
			/// <summary>
            /// Начало действия записи
			/// </summary>
			public const string aStartDate = "StartDate";
			/// <summary>
            /// Окончание действия записи
			/// </summary>
			public const string aEndDate = "EndDate";
			/// <summary>
            /// Признак актуальности адресного объекта ФИАС. 0 – не актуальный, 1 - актуальный
			/// </summary>
			public const string aStatStatus = "StatStatus";
			/// <summary>
            /// Счетчик записей домов для КЛАДР 4
			/// </summary>
			public const string aCounter = "Counter";
			/// <summary>
            /// Кадастровый номер
			/// </summary>
			public const string aCadNum = "CadNum";
			/// <summary>
            /// Идентификатор записи связывания
			/// </summary>
			public const string aIsDelete = "IsDelete";
			/// <summary>
            /// Тип адресации
			/// </summary>
			public const string chDIVTYPE = "DIVTYPE";
			/// <summary>
			/// NORMDOC
			/// </summary>
			public const string pNormDOC = "NormDOC";
			/// <summary>
			/// Полное имя объекта
			/// </summary>
			public const string ObjectDescription = "Сведения по отдельным зданиям, сооружениям";
        	/// <summary>
        	/// Имя Типизированной сущности
        	/// </summary>
        	public const string _Entity = "WELTELIN.HOUSE";
        #endregion

        /// <summary>
        /// Creates a new record bound to WELTELIN.HOUSE through _Entity, so its field set comes from
        /// that entity description.
        /// </summary>
        public HOUSE():
           base(_Entity)
        { }

        /// <summary>
        /// Keeps a given entity name; KernelGetObject passes DataName here so that copies stay on
        /// the same entity.
        /// </summary>
        protected HOUSE(string DataName) : 
           base(DataName)
		{}
		
        /// <summary>
        /// Used when an existing row is materialised: description, apartment and primary key value
        /// go to the base unchanged.
        /// </summary>
        protected HOUSE(IObjectDescription od, Apartment apartment, object pkValue) : 
           base(od, apartment, pkValue)
		{}
		
        /// <summary>
        /// Deserialization constructor needed by the [Serializable] type; without it saved
        /// instances cannot be restored.
        /// </summary>
        protected HOUSE(SerializationInfo info, StreamingContext context): 
           base(info, context)
		{}

        /// <summary>
        /// Factory hook that makes the base layer create HOUSE objects when loading a row by key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new HOUSE(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Returns an empty object with the same DataName as this instance.
            return new HOUSE(DataName);
        }

        #region Типизированные свойства

        /// <summary>
        /// Уникальный идентификатор записи дома
        /// </summary>
        public GuidField HouseID
        {
            // HouseID and HouseGUID are both Guid fields. Each accessor casts the field found
            // under its constant, and a type mismatch in the entity description throws
            // InvalidCastException.
            get { return (GuidField)Fields[aHouseID]; }
        }
        /// <summary>
        /// Глобальный уникальный идентификатор дома
        /// </summary>
        public GuidField HouseGUID
        {
            get { return (GuidField)Fields[aHouseGUID]; }
        }
        /// <summary>
        /// Почтовый индекс
        /// </summary>
        public StringField PostalCode
        {
            get { return (StringField)Fields[aPostalCode]; }
        }
        /// <summary>
        /// Код ИФНС ФЛ
        /// </summary>
        public StringField IFNSFL
        {
            get { return (StringField)Fields[aIFNSFL]; }
        }
        /// <summary>
        /// Код территориального участка ИФНС ФЛ
        /// </summary>
        public StringField TERRIFNSFL
        {
            get { return (StringField)Fields[aTERRIFNSFL]; }
        }
        /// <summary>
        /// Код ИФНС ЮЛ
        /// </summary>
        public StringField IFNSUL
        {
            get { return (StringField)Fields[aIFNSUL]; }
        }
        /// <summary>
        /// Код территориального участка ИФНС ЮЛ
        /// </summary>
        public StringField TERRIFNSUL
        {
            get { return (StringField)Fields[aTERRIFNSUL]; }
        }
        /// <summary>
        /// ОКАТО
        /// </summary>
        public StringField OKATO
        {
            get { return (StringField)Fields[aOKATO]; }
        }
        /// <summary>
        /// ОКТМО
        /// </summary>
        public StringField OKTMO
        {
            get { return (StringField)Fields[aOKTMO]; }
        }
        /// <summary>
        /// Дата  время внесения записи
        /// </summary>
        public DateTimeField UpdateDate
        {
            get { return (DateTimeField)Fields[aUpdateDate]; }
        }
        /// <summary>
        /// Номер дома
        /// </summary>
        public StringField HouseNum
        {
            get { return (StringField)Fields[aHouseNum]; }
        }
        /// <summary>
        /// Признак владения. Возможные значения: 0 - не определено;1 - владение;2 - дом;3 - домовладение
        /// </summary>
        public IntField ESTSTATUS
        {
            // ESTSTATUS is an integer field; the documented codes run from 0 to 3.
            get { return (IntField)Fields[aESTSTATUS]; }
        }
        /// <summary>
        /// Номер корпуса
        /// </summary>
        public StringField BUILDNUM
        {
            get { return (StringField)Fields[aBUILDNUM]; }
        }
        /// <summary>
        /// Номер строения
        /// </summary>
        public StringField StrucNum
        {
            get { return (StringField)Fields[aStrucNum]; }
        }
        /// <summary>
        /// Признак строения. Возможные значения: 0 - не определено;1 - строение;2 - сооружение;3 - литер
        /// </summary>
        public StringField StrStatus
        {
            // StrStatus is a string field, so its codes 0 to 3 are held as text and must be
            // compared as strings, not integers.
            get { return (StringField)Fields[aStrStatus]; }
        }
        /// <summary>
        /// Глобальный уникальный идентификатор записи-родителя (улицы или населенного пункта)
        /// </summary>
        public GuidField AOGUID
        {
            // Links the house to its parent address object through a Guid, not through a numeric
            // key.
            get { return (GuidField)Fields[aAOGUID]; }
        }
        /// <summary>
        /// Начало действия записи
        /// </summary>
        public DateTimeField StartDate
        {
            get { return (DateTimeField)Fields[aStartDate]; }
        }
        /// <summary>
        /// Окончание действия записи
        /// </summary>
        public DateTimeField EndDate
        {
            get { return (DateTimeField)Fields[aEndDate]; }
        }
        /// <summary>
        /// Признак актуальности адресного объекта ФИАС. 0 – не актуальный, 1 - актуальный
        /// </summary>
        public IntField StatStatus
        {
            // StatStatus is an integer flag with the documented values 0 and 1.
            get { return (IntField)Fields[aStatStatus]; }
        }
        /// <summary>
        /// Счетчик записей домов для КЛАДР 4
        /// </summary>
        public IntField Counter
        {
            get { return (IntField)Fields[aCounter]; }
        }
        /// <summary>
        /// Кадастровый номер
        /// </summary>
        public StringField CadNum
        {
            get { return (StringField)Fields[aCadNum]; }
        }
        /// <summary>
        /// Идентификатор записи связывания
        /// </summary>
        public BoolField IsDelete
        {
            // IsDelete is stored as a boolean field.
            get { return (BoolField)Fields[aIsDelete]; }
        }
        /// <summary>
        /// Тип адресации
        /// </summary>
        public ChoiceField DIVTYPE
        {
            // DIVTYPE takes its integer values from the _DIVTYPE constants below.
            get { return (ChoiceField)Fields[chDIVTYPE]; }
        }
        /// <summary>
        /// NORMDOC
        /// </summary>
        public NORMDOC NormDOC
        {
            // The NORMDOC reference comes from the field's Value; a null Value gives null, while a
            // Value of another type throws InvalidCastException.
            get { return (NORMDOC)Fields[pNormDOC].Value; }
            // Setting replaces the linked NORMDOC object in this field.
            set { Fields[pNormDOC].Value = value; }
        }
        #endregion

        /// <summary>
        /// Typed replacement for the base static factory. Without an apartment it uses the base
        /// static GetInstance; with one, the apartment creates the object.
        /// </summary>
        public new static HOUSE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment is the default, so GetInstance() with no arguments takes this
			// branch.
			if (apartment == null)
				return (HOUSE)GetInstance(_Entity, isNew);
			return (HOUSE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads a house by primary key. Which factory is used depends on whether an apartment is
        /// given.
        /// </summary>
        public new static HOUSE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (HOUSE)GetInstance(_Entity, primaryKey);
			return (HOUSE)apartment.GetInstance(_Entity, primaryKey);
		}

        #region Типизированные выражения StepString
        /// <summary>
        /// The step string literals duplicate the field name constants. Renaming a field means
        /// changing both, or queries will name a missing field.
        /// </summary>
        public static readonly StepString siaHouseID = new StepString("HouseID");
        public static readonly StepString siaHouseGUID = new StepString("HouseGUID");
        public static readonly StepString siaPostalCode = new StepString("PostalCode");
        public static readonly StepString siaIFNSFL = new StepString("IFNSFL");
        public static readonly StepString siaTERRIFNSFL = new StepString("TERRIFNSFL");
        public static readonly StepString siaIFNSUL = new StepString("IFNSUL");
        public static readonly StepString siaTERRIFNSUL = new StepString("TERRIFNSUL");
        public static readonly StepString siaOKATO = new StepString("OKATO");
        public static readonly StepString siaOKTMO = new StepString("OKTMO");
        public static readonly StepString siaUpdateDate = new StepString("UpdateDate");
        public static readonly StepString siaHouseNum = new StepString("HouseNum");
        public static readonly StepString siaESTSTATUS = new StepString("ESTSTATUS");
        public static readonly StepString siaBUILDNUM = new StepString("BUILDNUM");
        public static readonly StepString siaStrucNum = new StepString("StrucNum");
        public static readonly StepString siaStrStatus = new StepString("StrStatus");
        public static readonly StepString siaAOGUID = new StepString("AOGUID");
        public static readonly StepString siaStartDate = new StepString("StartDate");
        public static readonly StepString siaEndDate = new StepString("EndDate");
        public static readonly StepString siaStatStatus = new StepString("StatStatus");
        public static readonly StepString siaCounter = new StepString("Counter");
        public static readonly StepString siaCadNum = new StepString("CadNum");
        public static readonly StepString siaIsDelete = new StepString("IsDelete");
        public static readonly StepString sichDIVTYPE = new StepString("DIVTYPE");
        public static readonly StepString sipNormDOC = new StepString("NormDOC");
        #endregion

        #region class _DIVTYPE
        /// <summary>
        /// Allowed choice values stored in DIVTYPE.
        /// </summary>
        public static class _DIVTYPE
        {
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
        }
        #endregion
	}
}
