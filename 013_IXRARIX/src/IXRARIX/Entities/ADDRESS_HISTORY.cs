/*
 * Represents one stored record of the IES.ADDRESS_HISTORY entity as a typed wrapper over the field
 * collection inherited from IESDataObject. String constants name each field, and typed properties
 * cast the matching entry of Fields. Reference properties read or write an entry's Value as
 * another entity object. The static GetInstance overloads create or load records either through
 * BaseObject or through a given Apartment. The KernelGetObject overrides make the objects these
 * hooks build come back as ADDRESS_HISTORY.
 */
namespace IXRARIX.Entities
{
	using GEst;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using System;
	using System.Runtime.Serialization;
	using RaldaVia.Entities;

    [Serializable]
    public class ADDRESS_HISTORY : IESDataObject
    {
		#region Entity

		/// <summary>
		/// Names starting with a are keys of plain value fields, and names starting with p are keys
		/// of entries holding another entity. Every property below indexes Fields with one of
		/// these, so a renamed field must change here.
		/// </summary>
		public const string aAddressID = "AddressID";
		public const string aHouse = "House";
		public const string aBlock = "Block";
		public const string aFlat = "Flat";
		public const string aHouseLet = "HouseLet";
		public const string aFlatLet = "FlatLet";
		public const string aCityText = "CityText";
		public const string aStreetText = "StreetText";
		public const string aDateRegistration = "DateRegistration";
		public const string aHistoryID = "HistoryID";
		public const string pCity = "City";
		public const string pStreet = "Street";
		public const string pChangeType = "ChangeType";
		public const string pChangeset = "Changeset";
		/// <summary>
		/// Human-readable description of the entity; nothing in this class reads it.
		/// </summary>
		public const string ObjectDescription = "Адрес - история изменения";

		/// <summary>
		/// Entity name used by both GetInstance overloads. It must stay equal to the literal in the
		/// public constructor, or new ADDRESS_HISTORY() and GetInstance would name different
		/// entities.
		/// </summary>
		public const string _Entity = "IES.ADDRESS_HISTORY";

		public ADDRESS_HISTORY() : base("IES.ADDRESS_HISTORY") { }
		protected ADDRESS_HISTORY(string DataName) : base(DataName) { }
		protected ADDRESS_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Hands the serialization data to the base unchanged; the class adds no state of its own
		/// to save.
		/// </summary>
		protected ADDRESS_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Both overrides only construct this type. The first builds a record from a description,
		/// apartment and primary key. The second builds an empty object carrying the current
		/// DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ADDRESS_HISTORY(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new ADDRESS_HISTORY(this.DataName);
		}

		/// <summary>
		/// Each accessor looks the field up by its constant and casts it. A field stored under that
		/// name with another type makes the cast throw InvalidCastException, so constant and
		/// declared type must agree.
		/// </summary>
		public GuidField AddressID { get { return (GuidField)this.Fields[aAddressID]; } }
		public StringField House { get { return (StringField)this.Fields[aHouse]; } }
		public StringField Block { get { return (StringField)this.Fields[aBlock]; } }
		public StringField Flat { get { return (StringField)this.Fields[aFlat]; } }
		public StringField HouseLet { get { return (StringField)this.Fields[aHouseLet]; } }
		public StringField FlatLet { get { return (StringField)this.Fields[aFlatLet]; } }
		public StringField CityText { get { return (StringField)this.Fields[aCityText]; } }
		public StringField StreetText { get { return (StringField)this.Fields[aStreetText]; } }
		public DateTimeField DateRegistration { get { return (DateTimeField)this.Fields[aDateRegistration]; } }
		public IntField HistoryID { get { return (IntField)this.Fields[aHistoryID]; } }
		/// <summary>
		/// These go through Value rather than returning the field, so a read yields the linked
		/// object and an assignment replaces the link in the same entry.
		/// </summary>
		public CITY City { get { return (CITY)this.Fields[pCity].Value; } set { this.Fields[pCity].Value = value; } }
		public STREET Street { get { return (STREET)this.Fields[pStreet].Value; } set { this.Fields[pStreet].Value = value; } }
		public ENUMS ChangeType { get { return (ENUMS)this.Fields[pChangeType].Value; } set { this.Fields[pChangeType].Value = value; } }
		public CHANGESET Changeset { get { return (CHANGESET)this.Fields[pChangeset].Value; } set { this.Fields[pChangeset].Value = value; } }

		/// <summary>
		/// Static StepString objects holding the same text as the constants above, one per field,
		/// so both forms address the same field name.
		/// </summary>
		public static readonly StepString siaAddressID = new StepString("AddressID");
		public static readonly StepString siaHouse = new StepString("House");
		public static readonly StepString siaBlock = new StepString("Block");
		public static readonly StepString siaFlat = new StepString("Flat");
		public static readonly StepString siaHouseLet = new StepString("HouseLet");
		public static readonly StepString siaFlatLet = new StepString("FlatLet");
		public static readonly StepString siaCityText = new StepString("CityText");
		public static readonly StepString siaStreetText = new StepString("StreetText");
		public static readonly StepString siaDateRegistration = new StepString("DateRegistration");
		public static readonly StepString siaHistoryID = new StepString("HistoryID");
		public static readonly StepString sipCity = new StepString("City");
		public static readonly StepString sipStreet = new StepString("Street");
		public static readonly StepString sipChangeType = new StepString("ChangeType");
		public static readonly StepString sipChangeset = new StepString("Changeset");

		#endregion

		/// <summary>
		/// With no apartment the call goes to the static BaseObject.GetInstance, otherwise to that
		/// apartment. Either way the result is cast, so an object of another type throws. Example:
		/// GetInstance() runs with isNew true and no apartment and asks BaseObject for a new
		/// IES.ADDRESS_HISTORY.
		/// </summary>
		public static ADDRESS_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (ADDRESS_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			return (ADDRESS_HISTORY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Looks up by primary key with the same apartment routing. A Guid or int argument binds
		/// here because it converts only to object. A literal true or false binds to the bool
		/// overload above instead.
		/// </summary>
		public static ADDRESS_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (ADDRESS_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			return (ADDRESS_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
