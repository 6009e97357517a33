/*
 * Defines four persistent entity classes, each tied to a fixed data name: IES.CONTRACTOR,
 * IES.CONTRACTOR_BASE, IES.CONTRACTOR_TYPE and IES.DICTIONARY_LIST. Contractor derives from
 * ContractorBase, and the other three derive from PersistentObjectBase. Every class follows one
 * pattern: constructors that pass a data name to the base, factory overrides that rebuild the same
 * class, and properties that look up a named field of the instance on each access. Static Load
 * methods pick one creation path when no session is given and another path bound to a given
 * session. A static constructor builds FieldName keys from the same strings the getters use.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using DateValues;
using Domain;
using EntityModels;
using FieldNames;
using Ies.ContractorTypes;
using Ies.Core;
using Ies.DictionaryType;
using Runtime2;
using TextValues;
using Types;

namespace Ies.Contractors
	{
	///<summary>
	/// Класс-сущность "Заказчик/Подрядчик" (IES.CONTRACTOR) 
	///</summary>
	[Serializable()]
	public partial class Contractor : ContractorBase
	{
		/// <summary>
		/// Fixes the data name to IES.CONTRACTOR. The protected string constructor below lets a
		/// derived class pass its own name instead.
		/// </summary>
		public Contractor() : base("IES.CONTRACTOR")
		{
		}

		protected Contractor(string DataName) : base(DataName)
		{
		}

		protected Contractor(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor used with the Serializable attribute. It only hands the
		/// stored data to the base.
		/// </summary>
		protected Contractor(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Called by the base framework with a definition, session and key. Returning Contractor
		/// keeps instances the framework builds from this object as Contractor rather than
		/// ContractorBase.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object key)
		{
			return new Contractor(definition, session, key);
		}

		protected override EntityInstance CreateEmpty()
		{
			// Reads the data name from this instance instead of hard-coding IES.CONTRACTOR. An
			// object made through the protected string constructor therefore gets an empty copy
			// with that same name.
			return new Contractor(EntityHelper.GetDataName(this));
		}

		public TextValue Name
		{
			// Each getter finds the field by its string name in this instance's field set on every
			// call. It returns the field object itself, not a plain string. The string must match
			// the one in the static constructor, for example Inn reads INN.
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); }
		}

		public TextValue Code
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code"); }
		}

		public TextValue Inn
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "INN"); }
		}

		public TextValue Kpp
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KPP"); }
		}

		public TextValue Ogrn
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OGRN"); }
		}

		public TextValue RegistrationNumber
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RegistrationNumber"); }
		}

		public TextValue Email
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Email"); }
		}

		public TextValue Telephones
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Telephones"); }
		}

		public TextValue Director
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Director"); }
		}

		public TextValue ResponsiblePerson
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ResponsiblePerson"); }
		}

		public TextValue Okonh
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OKONH"); }
		}

		public TextValue Okpo
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OKPO"); }
		}

		public TextValue FreeAddress
		{
			// The field string is FreeAdress, with one d, here and in FreeAddressKey. Both
			// spellings must stay identical.
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FreeAdress"); }
		}

		public Ies.ContractorTypes.ContractorType ContractorType
		{
			// Reference fields pass through ValueConverter.GetValue to get the linked
			// ContractorType object. The setter writes an object back to the same field through
			// ValueWriter.
			get { return (Ies.ContractorTypes.ContractorType)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ContractorType")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ContractorType"), value); }
		}

		public Contractor ParentContractor
		{
			// Refers to another object cast to Contractor, using the same converter and writer
			// pair as ContractorType.
			get { return (Contractor)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ParentContractor")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ParentContractor"), value); }
		}

		public EntitySets.EntityCollection Contractors
		{
			// The collection is cast straight from the field, with no ValueConverter step and no
			// setter. Callers work with its contents rather than replacing it.
			get { return (EntitySets.EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "Contractors"); }
		}

		/// <summary>
		/// initialize is passed on unchanged. Without a session the object comes from
		/// EntityFactory; with one it comes from EntityLoader for that session. Both use
		/// IES.CONTRACTOR.
		/// </summary>
		public static Contractor LoadContractor(bool initialize = true, Session session = null)
		{
			if (session == null)
			{
				return (Contractor)EntityFactory.Create("IES.CONTRACTOR", initialize);
			}
			return (Contractor)EntityLoader.Create(session, "IES.CONTRACTOR", initialize);
		}

		/// <summary>
		/// Key lookup splits the same way: EntityCreator.Load without a session, EntityFinder.Find
		/// within one. The key object is passed through as given.
		/// </summary>
		public static Contractor LoadContractorByKey(object key, Session session = null)
		{
			if (session == null)
			{
				return (Contractor)EntityCreator.Load("IES.CONTRACTOR", key);
			}
			return (Contractor)EntityFinder.Find(session, "IES.CONTRACTOR", key);
		}

		/// <summary>
		/// Runs once before the type is first used and builds one FieldName key per property, using
		/// the getters' strings. A new property needs a key here with an identical string.
		/// </summary>
		static Contractor()
		{
			NameKey = new FieldName("Name");
			CodeKey = new FieldName("Code");
			InnKey = new FieldName("INN");
			KppKey = new FieldName("KPP");
			OgrnKey = new FieldName("OGRN");
			RegistrationNumberKey = new FieldName("RegistrationNumber");
			EmailKey = new FieldName("Email");
			TelephonesKey = new FieldName("Telephones");
			DirectorKey = new FieldName("Director");
			ResponsiblePersonKey = new FieldName("ResponsiblePerson");
			OkonhKey = new FieldName("OKONH");
			OkpoKey = new FieldName("OKPO");
			FreeAddressKey = new FieldName("FreeAdress");
			ContractorTypeKey = new FieldName("ContractorType");
			ParentContractorKey = new FieldName("ParentContractor");
			ContractorsKey = new FieldName("Contractors");
		}
		}
} 
namespace Ies.Core
	{
	///<summary>
	/// Класс-сущность "Базовый объект Заказчик/Подрядчик" (IES.CONTRACTOR_BASE) 
	///</summary>
	[Serializable()]
	public partial class ContractorBase : PersistentObjectBase
	{
		/// <summary>
		/// Data name IES.CONTRACTOR_BASE. Contractor calls the protected string constructor
		/// instead, so its instances keep IES.CONTRACTOR.
		/// </summary>
		public ContractorBase() : base("IES.CONTRACTOR_BASE")
		{
		}

		protected ContractorBase(string DataName) : base(DataName)
		{
		}

		protected ContractorBase(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected ContractorBase(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object key)
		{
			return new ContractorBase(definition, session, key);
		}

		protected override EntityInstance CreateEmpty()
		{
			return new ContractorBase(EntityHelper.GetDataName(this));
		}

		public IdValue ContractorBaseId
		{
			// ContractorBaseID is the only field declared here, so Contractor inherits this
			// IdValue property alongside its own fields.
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ContractorBaseID"); }
		}

		public static ContractorBase LoadContractorBase(bool initialize = true, Session session = null)
		{
			if (session == null)
			{
				return (ContractorBase)EntityFactory.Create("IES.CONTRACTOR_BASE", initialize);
			}
			return (ContractorBase)EntityLoader.Create(session, "IES.CONTRACTOR_BASE", initialize);
		}

		public static ContractorBase LoadContractorBaseByKey(object key, Session session = null)
		{
			if (session == null)
			{
				return (ContractorBase)EntityCreator.Load("IES.CONTRACTOR_BASE", key);
			}
			return (ContractorBase)EntityFinder.Find(session, "IES.CONTRACTOR_BASE", key);
		}

		/// <summary>
		/// Builds only the ContractorBaseID key. Contractor's static constructor builds its own
		/// keys separately.
		/// </summary>
		static ContractorBase()
		{
			ContractorBaseIdKey = new FieldName("ContractorBaseID");
		}
		}
} 
namespace Ies.ContractorTypes
	{
	///<summary>
	/// Класс-сущность "Тип поставщика" (IES.CONTRACTOR_TYPE) 
	///</summary>
	[Serializable()]
	public partial class ContractorType : PersistentObjectBase
	{
		/// <summary>
		/// This type is what Contractor.ContractorType casts to. It uses the same constructor and
		/// factory pattern with data name IES.CONTRACTOR_TYPE.
		/// </summary>
		public ContractorType() : base("IES.CONTRACTOR_TYPE")
		{
		}

		protected ContractorType(string DataName) : base(DataName)
		{
		}

		protected ContractorType(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected ContractorType(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object key)
		{
			// Returns ContractorType so instances the framework builds from this object keep this
			// class.
			return new ContractorType(definition, session, key);
		}

		protected override EntityInstance CreateEmpty()
		{
			return new ContractorType(EntityHelper.GetDataName(this));
		}

		public IdValue ContractorTypeId
		{
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ContractorTypeID"); }
		}

		public TextValue Code
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code"); }
		}

		public TextValue Name
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); }
		}

		/// <summary>
		/// Same session split as LoadContractor: EntityFactory without a session, EntityLoader with
		/// one, under IES.CONTRACTOR_TYPE.
		/// </summary>
		public static ContractorType LoadContractorType(bool initialize = true, Session session = null)
		{
			if (session == null)
			{
				return (ContractorType)EntityFactory.Create("IES.CONTRACTOR_TYPE", initialize);
			}
			return (ContractorType)EntityLoader.Create(session, "IES.CONTRACTOR_TYPE", initialize);
		}

		public static ContractorType LoadContractorTypeByKey(object key, Session session = null)
		{
			if (session == null)
			{
				return (ContractorType)EntityCreator.Load("IES.CONTRACTOR_TYPE", key);
			}
			return (ContractorType)EntityFinder.Find(session, "IES.CONTRACTOR_TYPE", key);
		}

		/// <summary>
		/// Keys use the same three strings as the getters above. A changed string must change in
		/// both places.
		/// </summary>
		static ContractorType()
		{
			ContractorTypeIdKey = new FieldName("ContractorTypeID");
			CodeKey = new FieldName("Code");
			NameKey = new FieldName("Name");
		}
		}
} 
namespace Ies.DictionaryLists
	{
	///<summary>
	/// Класс-сущность "Список значений справочника" (IES.DICTIONARY_LIST) 
	///</summary>
	[Serializable()]
	public partial class DictionaryList : PersistentObjectBase
	{
		/// <summary>
		/// Data name IES.DICTIONARY_LIST. It is the only class here with a DateValue field.
		/// </summary>
		public DictionaryList() : base("IES.DICTIONARY_LIST")
		{
		}

		protected DictionaryList(string DataName) : base(DataName)
		{
		}

		protected DictionaryList(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected DictionaryList(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object key)
		{
			return new DictionaryList(definition, session, key);
		}

		protected override EntityInstance CreateEmpty()
		{
			return new DictionaryList(EntityHelper.GetDataName(this));
		}

		public IdValue DictionaryListId
		{
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DictionaryListID"); }
		}

		public TextValue Code
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code"); }
		}

		public TextValue Name
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); }
		}

		public TextValue Version
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Version"); }
		}

		public DateValue EditDate
		{
			get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EditDate"); }
		}

		/// <summary>
		/// The property is named DictionaryType and reads the DictionaryType field, but it casts to
		/// DictionaryType2.
		/// </summary>
		public DictionaryType2 DictionaryType
		{
			get { return (DictionaryType2)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DictionaryType")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DictionaryType"), value); }
		}

		public EntityLists.EntityCollection Entities
		{
			// Unlike Contractor.Contractors, this collection is read through ValueConverter and
			// has a setter, so the whole list can be replaced through ValueWriter.
			get { return (EntityLists.EntityCollection)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Entities")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Entities"), value); }
		}

		public EntitySets.EntityCollection DictionaryListRoles
		{
			// The field string is DictionaryListRoless with a double s, and DictionaryListRolesKey
			// uses the same string. The property name has one s.
			get { return (EntitySets.EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "DictionaryListRoless"); }
		}

		public static DictionaryList LoadDictionaryList(bool initialize = true, Session session = null)
		{
			if (session == null)
			{
				return (DictionaryList)EntityFactory.Create("IES.DICTIONARY_LIST", initialize);
			}
			return (DictionaryList)EntityLoader.Create(session, "IES.DICTIONARY_LIST", initialize);
		}

		/// <summary>
		/// Loads by key: EntityCreator.Load when session is null, otherwise EntityFinder.Find in
		/// that session.
		/// </summary>
		public static DictionaryList LoadDictionaryListByKey(object key, Session session = null)
		{
			if (session == null)
			{
				return (DictionaryList)EntityCreator.Load("IES.DICTIONARY_LIST", key);
			}
			return (DictionaryList)EntityFinder.Find(session, "IES.DICTIONARY_LIST", key);
		}

		/// <summary>
		/// Eight keys, one per property. DictionaryListRolesKey keeps the double-s string so it
		/// matches the getter.
		/// </summary>
		static DictionaryList()
		{
			DictionaryListIdKey = new FieldName("DictionaryListID");
			CodeKey = new FieldName("Code");
			NameKey = new FieldName("Name");
			VersionKey = new FieldName("Version");
			EditDateKey = new FieldName("EditDate");
			DictionaryTypeKey = new FieldName("DictionaryType");
			EntitiesKey = new FieldName("Entities");
			DictionaryListRolesKey = new FieldName("DictionaryListRoless");
		}
		}
} 
