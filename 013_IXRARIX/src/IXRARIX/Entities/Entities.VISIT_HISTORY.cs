namespace IXRARIX.Entities
{
	using System;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Description;
	using GEst.Expression;
	using RaldaVia;
	
	/// <summary>
	/// ItemObject VISIT_HISTORY  :  Обращение застрахованного лица - история изменений
	/// </summary>
	[System.Serializable()]
	public class VISIT_HISTORY : IESDataObject
	{
		#region Элементы объекта VISIT_HISTORY
		/// <summary>
		/// Each name constant here must match the field name in the object description, because the
		/// typed properties below look fields up by these exact strings. Renaming one breaks the
		/// lookup at run time, not at compile time.
		/// </summary>
		public const string aVisitID = "VisitID"; //Обращение
		public const string aDateVisit = "DateVisit"; //Дата обращения
		public const string aNumber = "Number"; //Номер заявления
		public const string aHistoryID = "HistoryID"; //Идентификатор записи
		public const string chPetition = "Petition"; //Обращение
		public const string chRSMO = "RSMO"; //Обратившийся к страховщику
		public const string chRPOLIS = "RPOLIS"; //Вид обращения (по профилю)
		public const string pInsuredPolicy = "InsuredPolicy"; //Полис
		public const string pMethod = "Method"; //Способ предоставления заявления и документов
		public const string pFPOLIS = "FPOLIS"; //Форма полиса
		public const string pChangeType = "ChangeType"; //Тип изменения
		public const string pChangeset = "Changeset"; //Набор изменений
		public const string ObjectDescription = "Обращение застрахованного лица - история изменений"; //Описание объекта
		/// <summary>
		/// The entity type string passed to the store by both GetInstance overloads. It must equal
		/// the name given to the parameterless constructor.
		/// </summary>
		public const string _Entity = "IXRARIX.VISIT_HISTORY"; //Тип объекта
		#endregion Элементы объекта VISIT_HISTORY

		#region Constructors

		/// <summary>
		/// Инициализация нового экземпляра класса VISIT_HISTORY
		/// </summary>
		public VISIT_HISTORY()
			: base("IXRARIX.VISIT_HISTORY")
		{
		}

		/// <summary>
		/// Инициализация нового экземпляра класса VISIT_HISTORY
		/// </summary>
		protected VISIT_HISTORY(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор объекта. Должен использоваться для создания объекта
		/// при извлечении его из хранилища
		/// </summary>
		/// <param name=" od ">Описатель объекта</param>
		/// <param name="apartment">Подразделение, из файлового кэша<br />
		/// которого создается данный объект</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected VISIT_HISTORY(IObjectDescription od, Apartment apartment, object pkValue)
			: 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor required by the Serializable attribute. Without it,
		/// restoring a serialized instance fails because the base state is never rebuilt.
		/// </summary>
		protected VISIT_HISTORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) 
		{
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 VISIT_HISTORY
		/// </summary>
		/// <param name="od">Описатель объекта</param>
		/// <param name="apartment">Подразделение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ 
			// Overriding this makes the kernel produce a VISIT_HISTORY rather than a base object
			// when loading by key. The casts in GetInstance rely on that.
			return new VISIT_HISTORY(od, apartment, pkValue);
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 VISIT_HISTORY
		/// </summary>
		protected override BaseObject KernelGetObject()
		{ 
			// Passes DataName through so a derived entity created this way keeps its own type name
			// instead of reverting to this class's name.
			return new VISIT_HISTORY(DataName);
		}
		#endregion Constructors

		#region Simple fields
		/// <summary>
		/// Поле VisitID (Обращение).
		/// </summary>
		public GuidField VisitID 
		{
			// Simple fields return the field object itself, with no setter. Callers change the
			// value through the returned field.
			get {return (GuidField)Fields[aVisitID];}
		}
		/// <summary>
		/// Поле DateVisit (Дата обращения).
		/// </summary>
		public DateTimeField DateVisit 
		{
			get {return (DateTimeField)Fields[aDateVisit];}
		}
		/// <summary>
		/// Поле Number (Номер заявления).
		/// </summary>
		public StringField Number 
		{
			get {return (StringField)Fields[aNumber];}
		}
		/// <summary>
		/// Поле HistoryID (Идентификатор записи).
		/// </summary>
		public IntField HistoryID 
		{
			get {return (IntField)Fields[aHistoryID];}
		}
		/// <summary>
		/// Поле Petition (Обращение).
		/// </summary>
		public ChoiceField Petition 
		{
			// Values stored here are expected to be codes from _Petition.
			get {return (ChoiceField)Fields[chPetition];}
		}
		/// <summary>
		/// Поле RSMO (Обратившийся к страховщику).
		/// </summary>
		public ChoiceField RSMO 
		{
			// Values stored here are expected to be codes from _RSMO.
			get {return (ChoiceField)Fields[chRSMO];}
		}
		/// <summary>
		/// Поле RPOLIS (Вид обращения (по профилю)).
		/// </summary>
		public ChoiceField RPOLIS 
		{
			// Values stored here are expected to be codes from _RPOLIS.
			get {return (ChoiceField)Fields[chRPOLIS];}
		}
		#endregion Simple fields

		#region Complex fields
		/// <summary>
		/// Поле InsuredPolicy (Полис).
		/// </summary>
		public INSURED_POLICY InsuredPolicy 
		{
			// Complex fields unwrap Value and cast it. A value of another entity type throws
			// InvalidCastException, while an unset reference comes back as null.
			get {return (INSURED_POLICY)Fields[pInsuredPolicy].Value;}
			set {Fields[pInsuredPolicy].Value = value;}
		}
		/// <summary>
		/// Поле Method (Способ предоставления заявления и документов).
		/// </summary>
		public R003_CLAIM_METHOD Method 
		{
			get {return (R003_CLAIM_METHOD)Fields[pMethod].Value;}
			set {Fields[pMethod].Value = value;}
		}
		/// <summary>
		/// Поле FPOLIS (Форма полиса).
		/// </summary>
		public R002_POLICY_FORM FPOLIS 
		{
			get {return (R002_POLICY_FORM)Fields[pFPOLIS].Value;}
			set {Fields[pFPOLIS].Value = value;}
		}
		/// <summary>
		/// Поле ChangeType (Тип изменения).
		/// </summary>
		public RaldaVia.Entities.ENUMS ChangeType 
		{
			get {return (RaldaVia.Entities.ENUMS)Fields[pChangeType].Value;}
			set {Fields[pChangeType].Value = value;}
		}
		/// <summary>
		/// Поле Changeset (Набор изменений).
		/// </summary>
		public RaldaVia.Entities.CHANGESET Changeset 
		{
			get {return (RaldaVia.Entities.CHANGESET)Fields[pChangeset].Value;}
			set {Fields[pChangeset].Value = value;}
		}
		#endregion Complex fields

		#region Collections
		#endregion Collections

		#region Methods
		/// <summary>
		/// Создание нового экземпляра объекта VISIT_HISTORY
		/// </summary>
		/// <param name="isNew">Признак создания временного объекта.<br />
		/// Если данный параметр равен false, то объект будет создан во временном хранилище</param>
		/// <param name="apartment">Подразделение, в кэше которого создается объект</param>
		/// <returns>Новый экземпляр объекта VISIT_HISTORY</returns>
		static public VISIT_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment falls back to the shared static factory; otherwise the object is
			// created in that apartment's cache. Calling GetInstance() with no arguments resolves
			// to this overload, because the key overload has a required parameter.
			if (apartment == null)
				return (VISIT_HISTORY)GetInstance(_Entity, isNew);
			else
				return (VISIT_HISTORY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Извлечение из файлового кэша ранее созданного экземпляра объекта VISIT_HISTORY
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Подразделение, в кэше которого создается (отыскивается) объект</param>
		/// <returns>Экземпляр объекта VISIT_HISTORY</returns>
		static public VISIT_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool argument binds to the isNew overload, so a key must not be passed as a bool.
			// The cast fails if the stored object under this key is of another entity type.
			if (apartment == null)
				return (VISIT_HISTORY)GetInstance(_Entity, primaryKey);
			else
				return (VISIT_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion Methods

		#region Implementation of static data access interface
		/// <summary>
		/// These names duplicate the constants above for the static data access interface. The two
		/// sets must change together.
		/// </summary>
		public static readonly StepString siaVisitID = new StepString("VisitID");	// Обращение
		public static readonly StepString siaDateVisit = new StepString("DateVisit");	// Дата обращения
		public static readonly StepString siaNumber = new StepString("Number");	// Номер заявления
		public static readonly StepString siaHistoryID = new StepString("HistoryID");	// Идентификатор записи
		public static readonly StepString sichPetition = new StepString("Petition");	// Обращение
		public static readonly StepString sichRSMO = new StepString("RSMO");	// Обратившийся к страховщику
		public static readonly StepString sichRPOLIS = new StepString("RPOLIS");	// Вид обращения (по профилю)
		public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");	// Полис
		public static readonly StepString sipMethod = new StepString("Method");	// Способ предоставления заявления и документов
		public static readonly StepString sipFPOLIS = new StepString("FPOLIS");	// Форма полиса
		public static readonly StepString sipChangeType = new StepString("ChangeType");	// Тип изменения
		public static readonly StepString sipChangeset = new StepString("Changeset");	// Набор изменений
		/// <summary>
		/// Code values are compared as plain ints with the stored choice. Renumbering them breaks
		/// existing records.
		/// </summary>
		public static class _Petition
		{
			public const int _0 = 0;	//Нет
			public const int _1 = 1;	//Да
		}
		public static class _RSMO
		{
			public const int _1 = 1;	//Страховую медицинскую организацию
			public const int _2 = 2;	//Территориальный фонд медицинского страхования
			public const int _3 = 3;	//Страховщика по обязательному страхованию
			public const int _4 = 4;	//В ЕИРЗЛ
		}
		public static class _RPOLIS
		{
			public const int _1 = 1;	//Полис ОМС
			public const int _2 = 2;	//Электронный полис ОМС
			public const int _3 = 3;	//Выдача электронного полиса ОМС
			public const int _4 = 4;	//Замена полиса ОМС
			public const int _5 = 5;	//Прекращение действия полиса ОМС
		}
		#endregion Implementation of static data access interface

	}
}
