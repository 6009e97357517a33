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
	/// ItemObject COVID_SCHET  :  Еженедельный реестр мониторинга тестирования(COVID-19)
	/// </summary>
	[System.Serializable()]
	public class COVID_SCHET : OMS_SCHET
	{
		#region Элементы объекта COVID_SCHET
		/// <summary>
		/// This class declares no fields of its own. All data and field names come from OMS_SCHET,
		/// and only the entity type differs.
		/// </summary>
		public const string ObjectDescription = "Еженедельный реестр мониторинга тестирования(COVID-19)"; //Описание объекта
		/// <summary>
		/// The entity type string used by the factories below. It distinguishes this register from
		/// its OMS_SCHET base in the store.
		/// </summary>
		public const string _Entity = "IXRARIX.COVID_SCHET"; //Тип объекта
		#endregion Элементы объекта COVID_SCHET

		#region Constructors

		/// <summary>
		/// Инициализация нового экземпляра класса COVID_SCHET
		/// </summary>
		public COVID_SCHET()
			: base("IXRARIX.COVID_SCHET")
		{
		}

		/// <summary>
		/// Инициализация нового экземпляра класса COVID_SCHET
		/// </summary>
		protected COVID_SCHET(string DataName)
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
		protected COVID_SCHET(IObjectDescription od, Apartment apartment, object pkValue)
			: 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor required by the Serializable attribute. It chains to
		/// OMS_SCHET so inherited state is restored.
		/// </summary>
		protected COVID_SCHET(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) 
		{
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 COVID_SCHET
		/// </summary>
		/// <param name="od">Описатель объекта</param>
		/// <param name="apartment">Подразделение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ 
			// Without this override, loading by key would produce the base OMS_SCHET type and the
			// casts in GetInstance would fail.
			return new COVID_SCHET(od, apartment, pkValue);
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 COVID_SCHET
		/// </summary>
		protected override BaseObject KernelGetObject()
		{ 
			// Passes DataName to OMS_SCHET's string constructor so the instance is named as this
			// entity, not as its base.
			return new COVID_SCHET(DataName);
		}
		#endregion Constructors

		#region Simple fields
		#endregion Simple fields

		#region Complex fields
		#endregion Complex fields

		#region Collections
		#endregion Collections

		#region Methods
		/// <summary>
		/// Создание нового экземпляра объекта COVID_SCHET
		/// </summary>
		/// <param name="isNew">Признак создания временного объекта.<br />
		/// Если данный параметр равен false, то объект будет создан во временном хранилище</param>
		/// <param name="apartment">Подразделение, в кэше которого создается объект</param>
		/// <returns>Новый экземпляр объекта COVID_SCHET</returns>
		static public COVID_SCHET GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the shared factory. A no-argument call binds here rather than
			// to the key overload.
			if (apartment == null)
				return (COVID_SCHET)GetInstance(_Entity, isNew);
			else
				return (COVID_SCHET)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Извлечение из файлового кэша ранее созданного экземпляра объекта COVID_SCHET
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Подразделение, в кэше которого создается (отыскивается) объект</param>
		/// <returns>Экземпляр объекта COVID_SCHET</returns>
		static public COVID_SCHET GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The cast throws if the object stored under this key is not a COVID_SCHET. A bool key
			// binds to the isNew overload instead.
			if (apartment == null)
				return (COVID_SCHET)GetInstance(_Entity, primaryKey);
			else
				return (COVID_SCHET)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion Methods

		#region Implementation of static data access interface
		#endregion Implementation of static data access interface

	}
}
