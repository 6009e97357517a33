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
	/// Признак владения
	/// </summary>
	[Serializable]
	public partial class HOUSE_TYPES: WELTELINDataObject
	{
       #region Статические Названия Полей и Таблиц
			
			/// <summary>
            /// Уникальный идентификатор записи дома
			/// </summary>
			public const string aID = "ID";
			/// <summary>
            /// Название типа
			/// </summary>
			public const string aNAME = "NAME";
			/// <summary>
            /// Краткое название типа
			/// </summary>
			public const string aSHORTNAME = "SHORTNAME";
			/// <summary>
            /// Описание типа
			/// </summary>
			public const string aDESC = "DESC";
			/// <summary>
            /// Дата внесения (обновления) записи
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
            /// Статус активности
			/// </summary>
			public const string aISACTIVE = "ISACTIVE";
			/// <summary>
			/// Полное имя объекта
			/// </summary>
			public const string ObjectDescription = "Признак владения";
        	/// <summary>
        	/// Имя Типизированной сущности
        	/// </summary>
        	public const string _Entity = "WELTELIN.HOUSE_TYPES";
        #endregion

        /// <summary>
        /// Creates a new record bound to WELTELIN.HOUSE_TYPES.
        /// </summary>
        public HOUSE_TYPES():
           base(_Entity)
        { }

        /// <summary>
        /// Keeps the given entity name, which the parameterless KernelGetObject passes in.
        /// </summary>
        protected HOUSE_TYPES(string DataName) : 
           base(DataName)
		{}
		
        /// <summary>
        /// Materialises an existing row from its description, apartment and key.
        /// </summary>
        protected HOUSE_TYPES(IObjectDescription od, Apartment apartment, object pkValue) : 
           base(od, apartment, pkValue)
		{}
		
        /// <summary>
        /// Deserialization constructor kept for the [Serializable] type.
        /// </summary>
        protected HOUSE_TYPES(SerializationInfo info, StreamingContext context): 
           base(info, context)
		{}

        /// <summary>
        /// Factory hook so that loaded rows are typed as HOUSE_TYPES.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new HOUSE_TYPES(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Empty object on the same DataName.
            return new HOUSE_TYPES(DataName);
        }

        #region Типизированные свойства

        /// <summary>
        /// Уникальный идентификатор записи дома
        /// </summary>
        public IntField ID
        {
            // ID here is an int field, matching the int HOUSETYPE and ADDTYPE fields in HOUSES.
            get { return (IntField)Fields[aID]; }
        }
        /// <summary>
        /// Название типа
        /// </summary>
        public StringField NAME
        {
            get { return (StringField)Fields[aNAME]; }
        }
        /// <summary>
        /// Краткое название типа
        /// </summary>
        public StringField SHORTNAME
        {
            get { return (StringField)Fields[aSHORTNAME]; }
        }
        /// <summary>
        /// Описание типа
        /// </summary>
        public StringField DESC
        {
            // The field name DESC is used as it stands; the step string below carries the same
            // literal.
            get { return (StringField)Fields[aDESC]; }
        }
        /// <summary>
        /// Дата внесения (обновления) записи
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
        /// Статус активности
        /// </summary>
        public BoolField ISACTIVE
        {
            // ISACTIVE is a boolean flag; each accessor throws InvalidCastException if the
            // described field type differs.
            get { return (BoolField)Fields[aISACTIVE]; }
        }
        #endregion

        /// <summary>
        /// Typed factory. A null apartment uses the base static GetInstance; otherwise the
        /// apartment's own factory is used.
        /// </summary>
        public new static HOUSE_TYPES GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (HOUSE_TYPES)GetInstance(_Entity, isNew);
			return (HOUSE_TYPES)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key under the same apartment rule.
        /// </summary>
        public new static HOUSE_TYPES GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (HOUSE_TYPES)GetInstance(_Entity, primaryKey);
			return (HOUSE_TYPES)apartment.GetInstance(_Entity, primaryKey);
		}

        #region Типизированные выражения StepString
        /// <summary>
        /// These literals must stay equal to the a-constants above, or query expressions will name
        /// fields that do not exist.
        /// </summary>
        public static readonly StepString siaID = new StepString("ID");
        public static readonly StepString siaNAME = new StepString("NAME");
        public static readonly StepString siaSHORTNAME = new StepString("SHORTNAME");
        public static readonly StepString siaDESC = new StepString("DESC");
        public static readonly StepString siaUPDATEDATE = new StepString("UPDATEDATE");
        public static readonly StepString siaSTARTDATE = new StepString("STARTDATE");
        public static readonly StepString siaENDDATE = new StepString("ENDDATE");
        public static readonly StepString siaISACTIVE = new StepString("ISACTIVE");
        #endregion

	}
}
