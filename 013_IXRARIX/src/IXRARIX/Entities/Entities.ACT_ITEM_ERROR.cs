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
	/// ItemObject ACT_ITEM_ERROR  :  Ошибка
	/// </summary>
	[System.Serializable()]
	public class ACT_ITEM_ERROR : IESDataObject
	{
		#region Элементы объекта ACT_ITEM_ERROR
		/// <summary>
		/// Name constants must match the object description's field names, because the properties
		/// look fields up by these strings.
		/// </summary>
		public const string aActItemErrorID = "ActItemErrorID"; //Идентификатор
		public const string aEvaluatedDescr = "EvaluatedDescr"; //Описание обнаруженной ошибки
		public const string pSchetActItem = "SchetActItem"; //Реестр счетов - Запись в реестре (акте контроля)
		public const string pExpertiseError = "ExpertiseError"; //Экспертных контроль - Справочник ошибок
		public const string ObjectDescription = "Ошибка"; //Описание объекта
		/// <summary>
		/// The type string used by both factory overloads. It must equal the name passed by the
		/// parameterless constructor.
		/// </summary>
		public const string _Entity = "IXRARIX.ACT_ITEM_ERROR"; //Тип объекта
		#endregion Элементы объекта ACT_ITEM_ERROR

		#region Constructors

		/// <summary>
		/// Инициализация нового экземпляра класса ACT_ITEM_ERROR
		/// </summary>
		public ACT_ITEM_ERROR()
			: base("IXRARIX.ACT_ITEM_ERROR")
		{
		}

		/// <summary>
		/// Инициализация нового экземпляра класса ACT_ITEM_ERROR
		/// </summary>
		protected ACT_ITEM_ERROR(string DataName)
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
		protected ACT_ITEM_ERROR(IObjectDescription od, Apartment apartment, object pkValue)
			: 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor needed by the Serializable attribute for restoring
		/// instances.
		/// </summary>
		protected ACT_ITEM_ERROR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) 
		{
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 ACT_ITEM_ERROR
		/// </summary>
		/// <param name="od">Описатель объекта</param>
		/// <param name="apartment">Подразделение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ 
			// This makes the kernel materialize ACT_ITEM_ERROR when loading by key, which the
			// GetInstance casts depend on.
			return new ACT_ITEM_ERROR(od, apartment, pkValue);
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 ACT_ITEM_ERROR
		/// </summary>
		protected override BaseObject KernelGetObject()
		{ 
			// Keeps DataName so subclasses created through this path retain their own entity name.
			return new ACT_ITEM_ERROR(DataName);
		}
		#endregion Constructors

		#region Simple fields
		/// <summary>
		/// Поле ActItemErrorID (Идентификатор).
		/// </summary>
		public GuidField ActItemErrorID 
		{
			get {return (GuidField)Fields[aActItemErrorID];}
		}
		/// <summary>
		/// Поле EvaluatedDescr (Описание обнаруженной ошибки).
		/// </summary>
		public StringField EvaluatedDescr 
		{
			get {return (StringField)Fields[aEvaluatedDescr];}
		}
		#endregion Simple fields

		#region Complex fields
		/// <summary>
		/// Поле SchetActItem (Реестр счетов - Запись в реестре (акте контроля)).
		/// </summary>
		public SCHET_ACT_ITEM SchetActItem 
		{
			// Returns null when no record is linked. It throws InvalidCastException if the field
			// holds another entity type.
			get {return (SCHET_ACT_ITEM)Fields[pSchetActItem].Value;}
			set {Fields[pSchetActItem].Value = value;}
		}
		/// <summary>
		/// Поле ExpertiseError (Экспертных контроль - Справочник ошибок).
		/// </summary>
		public EXPERTISE_ERROR ExpertiseError 
		{
			// Links this error to an entry in the error catalogue; the same cast rules apply as
			// for SchetActItem.
			get {return (EXPERTISE_ERROR)Fields[pExpertiseError].Value;}
			set {Fields[pExpertiseError].Value = value;}
		}
		#endregion Complex fields

		#region Collections
		#endregion Collections

		#region Methods
		/// <summary>
		/// Создание нового экземпляра объекта ACT_ITEM_ERROR
		/// </summary>
		/// <param name="isNew">Признак создания временного объекта.<br />
		/// Если данный параметр равен false, то объект будет создан во временном хранилище</param>
		/// <param name="apartment">Подразделение, в кэше которого создается объект</param>
		/// <returns>Новый экземпляр объекта ACT_ITEM_ERROR</returns>
		static public ACT_ITEM_ERROR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the shared factory; otherwise creation happens in that
			// apartment's cache. A no-argument call lands here.
			if (apartment == null)
				return (ACT_ITEM_ERROR)GetInstance(_Entity, isNew);
			else
				return (ACT_ITEM_ERROR)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Извлечение из файлового кэша ранее созданного экземпляра объекта ACT_ITEM_ERROR
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Подразделение, в кэше которого создается (отыскивается) объект</param>
		/// <returns>Экземпляр объекта ACT_ITEM_ERROR</returns>
		static public ACT_ITEM_ERROR GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool argument selects the isNew overload instead, so keys must not be bools.
			if (apartment == null)
				return (ACT_ITEM_ERROR)GetInstance(_Entity, primaryKey);
			else
				return (ACT_ITEM_ERROR)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion Methods

		#region Implementation of static data access interface
		/// <summary>
		/// These must stay in step with the name constants above, because both are used as field
		/// names.
		/// </summary>
		public static readonly StepString siaActItemErrorID = new StepString("ActItemErrorID");	// Идентификатор
		public static readonly StepString siaEvaluatedDescr = new StepString("EvaluatedDescr");	// Описание обнаруженной ошибки
		public static readonly StepString sipSchetActItem = new StepString("SchetActItem");	// Реестр счетов - Запись в реестре (акте контроля)
		public static readonly StepString sipExpertiseError = new StepString("ExpertiseError");	// Экспертных контроль - Справочник ошибок
		#endregion Implementation of static data access interface

	}
}
