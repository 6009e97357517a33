using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;


namespace AddressLicenses
{
	/// <summary>
	/// Представляет MoAddressLicenseWork объект.
	/// </summary>
	[Serializable()]
	public class MoAddressLicenseWork : PersistentObjectBase
	{
		/// <summary>
		/// Создает экземпляр объекта MoAddressLicenseWork.
		/// </summary>
		public MoAddressLicenseWork()
			: base("IXRARIX.MO_ADDRESS_LICENSE_WORK")
		{
		}

		/// <summary>
		/// Создает экземпляр объекта MoAddressLicenseWork.
		/// </summary>
		/// <param name="DataName">Название сущности</param>
		protected MoAddressLicenseWork(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Создает экземпляр объекта MoAddressLicenseWork для новой записи или 
		/// загружает существующую запись из объекта od	
		/// </summary>
		/// <param name="od">Исходный объект загрузки записи</param>
		/// <param name="apartment">Apartment, в котором создается объект</param>
		protected MoAddressLicenseWork(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Restores the record from serialized data; the base class reads every field back, so this
		/// type adds no state of its own to serialize.
		/// </summary>
		protected MoAddressLicenseWork(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Factory hook the base class calls on load or create; it must return this type, or the
		/// casts in GetInstance fail.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new MoAddressLicenseWork(f, s, ap);
		}

		/// <summary>
		/// The copy wraps the same DataObject, so it reflects this record's data.
		/// </summary>
		protected override EntityInstance CloneInstance()
		{
			return new MoAddressLicenseWork(Data.DataObject);
		}


		/// <summary>
		/// Работа с полем MoAddressLicenseWorkID
		/// <see cref="FieldContext"/>
		/// </summary>
		public IdValue MoAddressLicenseWorkID
		{
			get { return (IdValue)Data.cf("MoAddressLicenseWorkID"); }
		}

		/// <summary>
		/// Работа с полем MoLicenseProfile
		/// <see cref="FieldContext"/>
		/// </summary>
		public Licensing.LicenseProfile MoLicenseProfile
		{
			// License profile side of the link between an address and a licensed work profile.
			get { return (Licensing.LicenseProfile)Data.r("MoLicenseProfile"); }
			set { Data.r("MoLicenseProfile", value);}
		}

		/// <summary>
		/// Работа с полем MoAddress
		/// <see cref="FieldContext"/>
		/// </summary>
		public Addresses.MoAddress MoAddress
		{
			// Address side of the link; this row shows up in that address's MoAddressLicenseWorks
			// collection.
			get { return (Addresses.MoAddress)Data.r("MoAddress"); }
			set { Data.r("MoAddress", value);}
		}

		/// <summary>
		/// Имена полей данной сущности
		/// </summary>
		public static readonly FieldName MoAddressLicenseWorkIDField = new FieldName("MoAddressLicenseWorkID");
		public static readonly FieldName MoLicenseProfileField = new FieldName("MoLicenseProfile");
		public static readonly FieldName MoAddressField = new FieldName("MoAddress");

		/// <summary>
		/// Создает новый экземпляр записи из таблицы MO_ADDRESS_LICENSE_WORK, либо загружает уже имеющийся
		/// </summary>
		/// <param name="create">True - создает новый, false возвращает уже созданный для данного Apartment'а</param>
		/// <param name="apartment">Объект Apartment для создания, загрузки объекта</param>
		public static MoAddressLicenseWork GetInstance(bool create = true, Session apartment = null)
		{
			// With no session given, the call falls back to WorkSession.Current, so it needs an
			// active current session.
			if (apartment == null)
				return (MoAddressLicenseWork)WorkSession.Current.CacheGet("IXRARIX.MO_ADDRESS_LICENSE_WORK", create);

			return (MoAddressLicenseWork)apartment.CacheGet("IXRARIX.MO_ADDRESS_LICENSE_WORK", create);
		}

		/// <summary>
		/// Создает или возвращает уже имеющийся экземпляр записи в указанном apartment для переданного объекта QueryObject
		/// </summary>
		/// <param name="f">Исходный объект QueryObject</param>
		/// <param name="apartment">Apartment, для которого создается объект</param>
		public static MoAddressLicenseWork GetInstanceByKey(object f, Session apartment = null)
		{
			// Looks the row up by key in the session cache; the key goes unchanged to
			// __getForeign.
			if (apartment == null)
				return (MoAddressLicenseWork)WorkSession.Current.CacheGet("IXRARIX.MO_ADDRESS_LICENSE_WORK").__getForeign(f);

			return (MoAddressLicenseWork)apartment.CacheGet("IXRARIX.MO_ADDRESS_LICENSE_WORK").__getForeign(f);
		}

	}
}
