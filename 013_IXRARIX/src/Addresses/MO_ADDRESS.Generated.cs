using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;


namespace Addresses
{
	/// <summary>
	/// Представляет MoAddress объект.
	/// </summary>
	[Serializable()]
	public class MoAddress : PersistentObjectBase
	{
		/// <summary>
		/// Создает экземпляр объекта MoAddress.
		/// </summary>
		public MoAddress()
			: base("IXRARIX.MO_ADDRESS")
		{
		}

		/// <summary>
		/// Создает экземпляр объекта MoAddress.
		/// </summary>
		/// <param name="DataName">Название сущности</param>
		protected MoAddress(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Создает экземпляр объекта MoAddress для новой записи или 
		/// загружает существующую запись из объекта od	
		/// </summary>
		/// <param name="od">Исходный объект загрузки записи</param>
		/// <param name="apartment">Apartment, в котором создается объект</param>
		protected MoAddress(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Restores the record from serialized data; the base class reads every field back, so this
		/// type adds no state of its own to serialize.
		/// </summary>
		protected MoAddress(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Factory hook the base class calls on load or create; it must return MoAddress, or the
		/// casts in GetInstance fail.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new MoAddress(f, s, ap);
		}

		/// <summary>
		/// The copy wraps the same DataObject, so it reflects this record's data.
		/// </summary>
		protected override EntityInstance CloneInstance()
		{
			return new MoAddress(Data.DataObject);
		}


		/// <summary>
		/// Работа с полем MoAddressID
		/// <see cref="FieldContext"/>
		/// </summary>
		public IdValue MoAddressID
		{
			get { return (IdValue)Data.cf("MoAddressID"); }
		}

		/// <summary>
		/// Работа с полем Address
		/// <see cref="FieldContext"/>
		/// </summary>
		public TextValue Address
		{
			get { return (TextValue)Data.cf("Address"); }
		}

		/// <summary>
		/// Работа с полем Code
		/// <see cref="FieldContext"/>
		/// </summary>
		public TextValue Code
		{
			get { return (TextValue)Data.cf("Code"); }
		}

		/// <summary>
		/// Работа с полем Mo
		/// <see cref="FieldContext"/>
		/// </summary>
		public Medical.OrgRegistry.MedicalOrgForm Mo
		{
			// Medical organisation that owns this address; setting it changes the stored
			// reference.
			get { return (Medical.OrgRegistry.MedicalOrgForm)Data.r("Mo"); }
			set { Data.r("Mo", value);}
		}

		/// <summary>
		/// Работа с полем MoDepartmentAddresss
		/// <see cref="FieldContext"/>
		/// </summary>
		public EntityCollection MoDepartmentAddresss
		{
			// Read-only collection of rows that refer to this address; change membership from the
			// child side.
			get { return (EntityCollection)Data.q("MoDepartmentAddresss"); }
		}

		/// <summary>
		/// Работа с полем MoAddressLicenseWorks
		/// <see cref="FieldContext"/>
		/// </summary>
		public EntityCollection MoAddressLicenseWorks
		{
			// Licensed work profiles tied to this address, each one a MoAddressLicenseWork row
			// whose MoAddress points here.
			get { return (EntityCollection)Data.q("MoAddressLicenseWorks"); }
		}

		/// <summary>
		/// Имена полей данной сущности
		/// </summary>
		public static readonly FieldName MoAddressIDField = new FieldName("MoAddressID");
		public static readonly FieldName AddressField = new FieldName("Address");
		public static readonly FieldName CodeField = new FieldName("Code");
		public static readonly FieldName MoField = new FieldName("Mo");
		public static readonly FieldName MoDepartmentAddresssField = new FieldName("MoDepartmentAddresss");
		public static readonly FieldName MoAddressLicenseWorksField = new FieldName("MoAddressLicenseWorks");

		/// <summary>
		/// Создает новый экземпляр записи из таблицы MO_ADDRESS, либо загружает уже имеющийся
		/// </summary>
		/// <param name="create">True - создает новый, false возвращает уже созданный для данного Apartment'а</param>
		/// <param name="apartment">Объект Apartment для создания, загрузки объекта</param>
		public static MoAddress GetInstance(bool create = true, Session apartment = null)
		{
			// With no session given, the call falls back to WorkSession.Current, so it needs an
			// active current session.
			if (apartment == null)
				return (MoAddress)WorkSession.Current.CacheGet("IXRARIX.MO_ADDRESS", create);

			return (MoAddress)apartment.CacheGet("IXRARIX.MO_ADDRESS", create);
		}

		/// <summary>
		/// Создает или возвращает уже имеющийся экземпляр записи в указанном apartment для переданного объекта QueryObject
		/// </summary>
		/// <param name="f">Исходный объект QueryObject</param>
		/// <param name="apartment">Apartment, для которого создается объект</param>
		public static MoAddress GetInstanceByKey(object f, Session apartment = null)
		{
			// Looks the record up by key in the current session's cache; the key goes unchanged to
			// __getForeign.
			if (apartment == null)
				return (MoAddress)WorkSession.Current.CacheGet("IXRARIX.MO_ADDRESS").__getForeign(f);

			return (MoAddress)apartment.CacheGet("IXRARIX.MO_ADDRESS").__getForeign(f);
		}

	}
}
