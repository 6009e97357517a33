/*
 * Exposes an "IXRARIX.CITY" record as typed properties. Scalar fields are read-only, the three
 * references can be read and written, and Streets and Districts are returned as the runtime's
 * entity collections. Every accessor fetches this instance's field set and looks the field up by
 * its string name, so those strings, and the matching static FieldName members, must agree with
 * the stored names. Load creates a record and LoadFrom finds one by key, each through a
 * session-bound call when a session is given and a session-less one otherwise.
 */
using System;
namespace Cities
{
	/// <summary>
	/// Persistent entity bound to "IXRARIX.CITY". It holds scalar text and code fields, references
	/// to Country, Region and Rajon, and collections of streets and districts.
	/// </summary>
	[Serializable()]
	public class City : Common.Data.PersistentObjectBase
	{

		#region Constructors
		/// <summary>
		/// Fixes the data name for records built directly. The protected overloads serve
		/// CloneRecord, CreateRecord and deserialization.
		/// </summary>
		public City()
			:
				base("IXRARIX.CITY")
		{}

		protected City(string DataName)
			:
				base(DataName)
		{}

		protected City(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			:
				base(od, apartment, pkValue)
		{}

		/// <summary>
		/// Passes serialized state straight to the base class. City declares no instance fields,
		/// and every property reads from the base field set, so nothing else needs restoring here.
		/// </summary>
		protected City(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{}

		#endregion

		protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// Keeps the three arguments in order, so a record built through this override is a
			// City.
			return new City(f, s, ap);
		}

		/// <summary>
		/// The copy is built from the data name of this instance rather than the default
		/// "IXRARIX.CITY", so a City created under another data name keeps it.
		/// </summary>
		protected override EntityModels.EntityInstance CloneRecord()
		{
			return new City(Runtime2.EntityHelper.GetDataName(this));
		}

		#region Methods
		#endregion

		#region Properties
		#region CityID property
		///<summary>
		///CityID
		///</summary>
		public Types.IdValue CityID
		{
			get
			{
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CityID");
			}
		}

		#endregion
		#region Name property
		///<summary>
		///Name
		///</summary>
		public Texts.TextValue Name
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
			}
		}

		#endregion
		#region Code property
		///<summary>
		///Code
		///</summary>
		public Texts.TextValue Code
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code");
			}
		}

		#endregion
		#region Okato property
		///<summary>
		///Okato
		///</summary>
		public Texts.TextValue Okato
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Okato");
			}
		}

		#endregion
		#region CityType property
		///<summary>
		///CityType
		///</summary>
		public Texts.TextValue CityType
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CityType");
			}
		}

		#endregion
		#region ZIPCode property
		///<summary>
		///ZIPCode
		///</summary>
		public Texts.TextValue ZIPCode
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ZIPCode");
			}
		}

		#endregion
		#region Status property
		///<summary>
		///Status
		///</summary>
		///<remarks>
		///Состояние элемента данных
		///</remarks>
		public Codes.CodeValue Status
		{
			get
			{
				return (Codes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Status");
			}
		}

		#endregion
		#region ActualStatus property
		///<summary>
		///ActualStatus
		///</summary>
		///<remarks>
		///Актуальное состояние (актуально или нет)
		///</remarks>
		public StatusCodes.CodeValue ActualStatus
		{
			get
			{
				// ActualStatus uses the StatusCodes code type, unlike Status, which uses Codes.
				// The cast has to name the matching type, or the read throws InvalidCastException.
				return (StatusCodes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ActualStatus");
			}
		}

		#endregion
		#region Country property
		///<summary>
		///Country
		///</summary>
		public Countries.Country Country
		{
			get
			{
				// Reference getters differ from scalar ones: the stored field is first turned into
				// an entity by ValueConverter.ToEntity and only then cast to Country.
				return (Countries.Country)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Country"));
			}
			set
			{
				// The setter never replaces the field object itself; it hands the field and the
				// new value to ValueWriter.SetValue. None of the scalar properties has a setter.
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Country"), value);
			}
		}

		#endregion
		#region Region property
		///<summary>
		///Region
		///</summary>
		public Regions.Region Region
		{
			get
			{
				return (Regions.Region)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Region"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Region"), value);
			}
		}

		#endregion
		#region Rajon property
		///<summary>
		///Rajon
		///</summary>
		public Rajons.Rajon Rajon
		{
			get
			{
				return (Rajons.Rajon)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Rajon"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Rajon"), value);
			}
		}

		#endregion
		#region Streets property
		///<summary>
		///Streets
		///</summary>
		public EntityCollections.EntityCollection Streets
		{
			get
			{
				// Unlike the references, the collection field is cast directly without
				// ValueConverter.ToEntity. Because there is no setter, the property itself cannot
				// be reassigned.
				return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Streets");
			}
		}

		#endregion
		#region Districts property
		///<summary>
		///Districts
		///</summary>
		public EntityCollections.EntityCollection Districts
		{
			get
			{
				return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Districts");
			}
		}

		#endregion
		#endregion

		#region Package
		public static City Load(bool f = true, Domain.Session s = null)
		{
			// A null session selects EntityFactory.Create. Any other session goes to
			// EntityLoader.Create with the same data name and flag.
			if(s == null)
			{
				return (City)Runtime2.EntityFactory.Create("IXRARIX.CITY", f);
			}
			return (City)Runtime2.EntityLoader.Create(s, "IXRARIX.CITY", f);
		}

		public static City LoadFrom(object f, Domain.Session s = null)
		{
			if(s == null)
			{
				// f is the key. It is taken as object and passed on without checks. The cast
				// throws InvalidCastException if the runtime returns an entity of another type,
				// and a null result stays null.
				return (City)Runtime2.EntityCreator.LoadByKey("IXRARIX.CITY", f);
			}
			return (City)Runtime2.EntityFinder.FindByKey(s, "IXRARIX.CITY", f);
		}

		#region Fields
		/// <summary>
		/// Column names mirror the getter strings one for one, including CityID, whose member is
		/// spelled CityIdColumn.
		/// </summary>
		public readonly static FieldNames.FieldName CityIdColumn = new FieldNames.FieldName("CityID");

		public readonly static FieldNames.FieldName NameColumn = new FieldNames.FieldName("Name");

		public readonly static FieldNames.FieldName CodeColumn = new FieldNames.FieldName("Code");

		public readonly static FieldNames.FieldName OkatoColumn = new FieldNames.FieldName("Okato");

		public readonly static FieldNames.FieldName CityTypeColumn = new FieldNames.FieldName("CityType");

		public readonly static FieldNames.FieldName ZIPCodeColumn = new FieldNames.FieldName("ZIPCode");

		public readonly static FieldNames.FieldName StatusColumn = new FieldNames.FieldName("Status");

		public readonly static FieldNames.FieldName ActualStatusColumn = new FieldNames.FieldName("ActualStatus");

		public readonly static FieldNames.FieldName CountryColumn = new FieldNames.FieldName("Country");

		public readonly static FieldNames.FieldName RegionColumn = new FieldNames.FieldName("Region");

		public readonly static FieldNames.FieldName RajonColumn = new FieldNames.FieldName("Rajon");

		public readonly static FieldNames.FieldName StreetsColumn = new FieldNames.FieldName("Streets");

		public readonly static FieldNames.FieldName DistrictsColumn = new FieldNames.FieldName("Districts");
		#endregion
		#endregion
	}
}
