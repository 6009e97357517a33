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
	/// Версия базы данных ГАР ФИАС
	/// </summary>
	[Serializable]
	public partial class GAR_VERSION: WELTELINDataObject
	{
       #region Статические Названия Полей и Таблиц
			
			/// <summary>
            /// Идентификатор записи
			/// </summary>
			public const string aVersionId = "VersionId";
			/// <summary>
            /// Текст с версией БД
			/// </summary>
			public const string aTextVersion = "TextVersion";
			/// <summary>
            /// Дата загрузки
			/// </summary>
			public const string aUpLoadDate = "UpLoadDate";
			/// <summary>
            /// Дата загрузки выгрузки
			/// </summary>
			public const string aLoadDate = "LoadDate";
			/// <summary>
            /// Идентификатор версии ГАР ФИАС
			/// </summary>
			public const string aGarVersionID = "GarVersionID";
			/// <summary>
            /// Загружена ли версия ГАР ФИАС
			/// </summary>
			public const string aGarLoaded = "GarLoaded";
			/// <summary>
            /// Ссылка ГАР ФИАС для полной выгрузки
			/// </summary>
			public const string aGarFullUrl = "GarFullUrl";
			/// <summary>
            /// Ссылка ГАР ФИАС для ежедневной выгрузки изменений
			/// </summary>
			public const string aGarDeltaUrl = "GarDeltaUrl";
			/// <summary>
            /// Статус
			/// </summary>
			public const string chGarStatus = "GarStatus";
			/// <summary>
			/// Пользователь
			/// </summary>
			public const string pBaseUsers = "BaseUsers";
			/// <summary>
			/// Полное имя объекта
			/// </summary>
			public const string ObjectDescription = "Версия базы данных ГАР ФИАС";
        	/// <summary>
        	/// Имя Типизированной сущности
        	/// </summary>
        	public const string _Entity = "WELTELIN.GAR_VERSION";
        #endregion

        /// <summary>
        /// Creates a new record bound to the entity name in _Entity, so the persistence layer
        /// builds its field set from the WELTELIN.GAR_VERSION description.
        /// </summary>
        public GAR_VERSION():
           base(_Entity)
        { }

        /// <summary>
        /// Lets derived classes and the factory reuse an entity name other than _Entity;
        /// KernelGetObject passes the current DataName through here.
        /// </summary>
        protected GAR_VERSION(string DataName) : 
           base(DataName)
		{}
		
        /// <summary>
        /// Used when the persistence layer materialises an existing row: the description, the
        /// owning apartment and the primary key value are handed straight to the base.
        /// </summary>
        protected GAR_VERSION(IObjectDescription od, Apartment apartment, object pkValue) : 
           base(od, apartment, pkValue)
		{}
		
        /// <summary>
        /// Deserialization constructor required by [Serializable] types with custom serialization;
        /// removing it breaks restoring saved instances.
        /// </summary>
        protected GAR_VERSION(SerializationInfo info, StreamingContext context): 
           base(info, context)
		{}

        /// <summary>
        /// Factory hook that makes the base layer produce GAR_VERSION objects rather than plain
        /// base objects when loading by key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new GAR_VERSION(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Returns a blank object that keeps this instance's DataName, so a copy made through
            // the hook stays on the same entity.
            return new GAR_VERSION(DataName);
        }

        #region Типизированные свойства

        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public IntField VersionId
        {
            // Each typed accessor casts the field looked up by its name constant; if the entity
            // description declares a different field type, the cast throws InvalidCastException.
            get { return (IntField)Fields[aVersionId]; }
        }
        /// <summary>
        /// Текст с версией БД
        /// </summary>
        public StringField TextVersion
        {
            get { return (StringField)Fields[aTextVersion]; }
        }
        /// <summary>
        /// Дата загрузки
        /// </summary>
        public DateTimeField UpLoadDate
        {
            get { return (DateTimeField)Fields[aUpLoadDate]; }
        }
        /// <summary>
        /// Дата загрузки выгрузки
        /// </summary>
        public DateTimeField LoadDate
        {
            get { return (DateTimeField)Fields[aLoadDate]; }
        }
        /// <summary>
        /// Идентификатор версии ГАР ФИАС
        /// </summary>
        public GuidField GarVersionID
        {
            get { return (GuidField)Fields[aGarVersionID]; }
        }
        /// <summary>
        /// Загружена ли версия ГАР ФИАС
        /// </summary>
        public BoolField GarLoaded
        {
            get { return (BoolField)Fields[aGarLoaded]; }
        }
        /// <summary>
        /// Ссылка ГАР ФИАС для полной выгрузки
        /// </summary>
        public StringField GarFullUrl
        {
            get { return (StringField)Fields[aGarFullUrl]; }
        }
        /// <summary>
        /// Ссылка ГАР ФИАС для ежедневной выгрузки изменений
        /// </summary>
        public StringField GarDeltaUrl
        {
            get { return (StringField)Fields[aGarDeltaUrl]; }
        }
        /// <summary>
        /// Статус
        /// </summary>
        public ChoiceField GarStatus
        {
            get { return (ChoiceField)Fields[chGarStatus]; }
        }
        /// <summary>
        /// Пользователь
        /// </summary>
        public BASE_USERS BaseUsers
        {
            // The referenced user object is read from the field's Value; a null Value casts to
            // null, while a Value of another type throws.
            get { return (BASE_USERS)Fields[pBaseUsers].Value; }
            // Assigning replaces the link to the user record held in this field.
            set { Fields[pBaseUsers].Value = value; }
        }
        #endregion

        /// <summary>
        /// Hides the base static factory so callers get a typed result. With no apartment it falls
        /// back to the base static GetInstance; otherwise the given apartment creates the object.
        /// </summary>
        public new static GAR_VERSION GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment is the default, so the common call GetInstance() goes through the
			// base static factory.
			if (apartment == null)
				return (GAR_VERSION)GetInstance(_Entity, isNew);
			return (GAR_VERSION)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key, following the same rule: the base static factory without an
        /// apartment, the apartment's own factory with one.
        /// </summary>
        public new static GAR_VERSION GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (GAR_VERSION)GetInstance(_Entity, primaryKey);
			return (GAR_VERSION)apartment.GetInstance(_Entity, primaryKey);
		}

        #region Типизированные выражения StepString
        /// <summary>
        /// These step strings repeat the field names as literals. They must stay equal to the
        /// a/ch/p constants above, or query expressions will refer to a field that does not exist.
        /// </summary>
        public static readonly StepString siaVersionId = new StepString("VersionId");
        public static readonly StepString siaTextVersion = new StepString("TextVersion");
        public static readonly StepString siaUpLoadDate = new StepString("UpLoadDate");
        public static readonly StepString siaLoadDate = new StepString("LoadDate");
        public static readonly StepString siaGarVersionID = new StepString("GarVersionID");
        public static readonly StepString siaGarLoaded = new StepString("GarLoaded");
        public static readonly StepString siaGarFullUrl = new StepString("GarFullUrl");
        public static readonly StepString siaGarDeltaUrl = new StepString("GarDeltaUrl");
        public static readonly StepString sichGarStatus = new StepString("GarStatus");
        public static readonly StepString sipBaseUsers = new StepString("BaseUsers");
        #endregion

        #region class _GarStatus
        /// <summary>
        /// Choice values for GarStatus; the field stores these integers.
        /// </summary>
        public static class _GarStatus
        {
			public const int _0 = 0;
			public const int _1 = 1;
        }
        #endregion

        /// <summary>
        /// Sets defaults for a new record: GarLoaded starts as false.
        /// </summary>
        protected override void Initialize()
        {
			GarLoaded.Value = false;
			// base.Initialize runs after the assignment, so anything it writes to GarLoaded takes
			// precedence over the false set here.
			base.Initialize();
        }
	}
}
