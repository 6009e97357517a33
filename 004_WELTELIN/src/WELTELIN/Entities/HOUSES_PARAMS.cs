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
	/// Параметры домов улиц городов и населенных пунктов
	/// </summary>
	[Serializable]
	public partial class HOUSES_PARAMS: WELTELINDataObject
	{
       #region Статические Названия Полей и Таблиц
			
			/// <summary>
            /// Уникальный идентификатор записи дома
			/// </summary>
			public const string aID = "ID";
			/// <summary>
            /// Id объекта
			/// </summary>
			public const string aOBJECTID = "OBJECTID";
			/// <summary>
            /// Тип параметра
			/// </summary>
			public const string aTYPEID = "TYPEID";
			/// <summary>
            /// Значение параметра
			/// </summary>
			public const string aVALUE = "VALUE";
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
			/// Полное имя объекта
			/// </summary>
			public const string ObjectDescription = "Параметры домов улиц городов и населенных пунктов";
        	/// <summary>
        	/// Имя Типизированной сущности
        	/// </summary>
        	public const string _Entity = "WELTELIN.HOUSES_PARAMS";
        #endregion

        /// <summary>
        /// Creates a new record bound to WELTELIN.HOUSES_PARAMS.
        /// </summary>
        public HOUSES_PARAMS():
           base(_Entity)
        { }

        /// <summary>
        /// Keeps the given entity name; KernelGetObject uses it to make copies on the same entity.
        /// </summary>
        protected HOUSES_PARAMS(string DataName) : 
           base(DataName)
		{}
		
        /// <summary>
        /// Materialises an existing row from its description, apartment and primary key.
        /// </summary>
        protected HOUSES_PARAMS(IObjectDescription od, Apartment apartment, object pkValue) : 
           base(od, apartment, pkValue)
		{}
		
        /// <summary>
        /// Deserialization constructor kept for the [Serializable] type.
        /// </summary>
        protected HOUSES_PARAMS(SerializationInfo info, StreamingContext context): 
           base(info, context)
		{}

        /// <summary>
        /// Factory hook so that loaded rows are typed as HOUSES_PARAMS.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new HOUSES_PARAMS(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Empty object with the same DataName as this one.
            return new HOUSES_PARAMS(DataName);
        }

        #region Типизированные свойства

        /// <summary>
        /// Уникальный идентификатор записи дома
        /// </summary>
        public LongField ID
        {
            // ID and OBJECTID are long fields; OBJECTID matches the long type of HOUSES.OBJECTID.
            get { return (LongField)Fields[aID]; }
        }
        /// <summary>
        /// Id объекта
        /// </summary>
        public LongField OBJECTID
        {
            get { return (LongField)Fields[aOBJECTID]; }
        }
        /// <summary>
        /// Тип параметра
        /// </summary>
        public IntField TYPEID
        {
            // TYPEID is an integer code for the parameter type, and the value itself is always
            // stored as a string in VALUE.
            get { return (IntField)Fields[aTYPEID]; }
        }
        /// <summary>
        /// Значение параметра
        /// </summary>
        public StringField VALUE
        {
            // Parameter values are kept as text whatever the parameter type, so callers must parse
            // them themselves.
            get { return (StringField)Fields[aVALUE]; }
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
        #endregion

        /// <summary>
        /// Typed factory. A null apartment falls back to the base static GetInstance; otherwise the
        /// apartment creates the object.
        /// </summary>
        public new static HOUSES_PARAMS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (HOUSES_PARAMS)GetInstance(_Entity, isNew);
			return (HOUSES_PARAMS)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key, choosing the factory the same way as the overload above.
        /// </summary>
        public new static HOUSES_PARAMS GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (HOUSES_PARAMS)GetInstance(_Entity, primaryKey);
			return (HOUSES_PARAMS)apartment.GetInstance(_Entity, primaryKey);
		}

        #region Типизированные выражения StepString
        /// <summary>
        /// Step string literals duplicate the field name constants and must be kept in step with
        /// them.
        /// </summary>
        public static readonly StepString siaID = new StepString("ID");
        public static readonly StepString siaOBJECTID = new StepString("OBJECTID");
        public static readonly StepString siaTYPEID = new StepString("TYPEID");
        public static readonly StepString siaVALUE = new StepString("VALUE");
        public static readonly StepString siaUPDATEDATE = new StepString("UPDATEDATE");
        public static readonly StepString siaSTARTDATE = new StepString("STARTDATE");
        public static readonly StepString siaENDDATE = new StepString("ENDDATE");
        #endregion

	}
}
