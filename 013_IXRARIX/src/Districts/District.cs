/*
 * Maps an "IXRARIX.DISTRICT" record to typed properties fetched by name from its runtime field
 * set. The City reference can be read and written, and the scalar fields are read-only. Records
 * are created by Load and found by key with LoadFrom, each choosing the session-bound runtime call
 * when a session is given.
 */
using System;
namespace Districts
{
	/// <summary>
	/// Persistent entity bound to "IXRARIX.DISTRICT". It belongs to a City through its City
	/// reference, which is the only writable property.
	/// </summary>
	[Serializable()]
	public class District : Common.Data.PersistentObjectBase
	{

		#region Constructors
		public District()
			:
				base("IXRARIX.DISTRICT")
		{}

		protected District(string DataName)
			:
				base(DataName)
		{}

		protected District(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			:
				base(od, apartment, pkValue)
		{}

		/// <summary>
		/// This lets a serialized District be rebuilt. All state goes to the base constructor
		/// because the class keeps no fields of its own.
		/// </summary>
		protected District(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{}

		#endregion

		protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// Builds the District requested through this override, passing the three arguments in
			// order to the protected constructor.
			return new District(f, s, ap);
		}

		protected override EntityModels.EntityInstance CloneRecord()
		{
			// Only the data name is carried into the copy, so a District bound to another name
			// stays bound to it.
			return new District(Runtime2.EntityHelper.GetDataName(this));
		}

		#region Methods
		#endregion

		#region Properties
		#region DistrictID property
		///<summary>
		///DistrictID
		///</summary>
		public Types.IdValue DistrictID
		{
			get
			{
				// Reads are by string name. A null field passes through the cast as null, while a
				// field of another type throws InvalidCastException.
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DistrictID");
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
		#region DistrictType property
		///<summary>
		///DistrictType
		///</summary>
		public Texts.TextValue DistrictType
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DistrictType");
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
				// Cast to StatusCodes.CodeValue, the same type City.ActualStatus uses.
				return (StatusCodes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ActualStatus");
			}
		}

		#endregion
		#region City property
		///<summary>
		///City
		///</summary>
		public Cities.City City
		{
			get
			{
				// The stored field is turned into an entity by ValueConverter.ToEntity and then
				// cast to Cities.City, so a field holding another entity type fails here.
				return (Cities.City)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "City"));
			}
			set
			{
				// Writes go through ValueWriter.SetValue on the field object rather than replacing
				// it.
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "City"), value);
			}
		}

		#endregion
		#endregion

		#region Package
		public static District Load(bool f = true, Domain.Session s = null)
		{
			if(s == null)
			{
				// A null session sends the data name and f, true by default, to
				// EntityFactory.Create. Otherwise EntityLoader.Create receives the session as
				// well.
				return (District)Runtime2.EntityFactory.Create("IXRARIX.DISTRICT", f);
			}
			return (District)Runtime2.EntityLoader.Create(s, "IXRARIX.DISTRICT", f);
		}

		public static District LoadFrom(object f, Domain.Session s = null)
		{
			if(s == null)
			{
				return (District)Runtime2.EntityCreator.LoadByKey("IXRARIX.DISTRICT", f);
			}
			return (District)Runtime2.EntityFinder.FindByKey(s, "IXRARIX.DISTRICT", f);
		}

		#region Fields
		/// <summary>
		/// Here the key column member is spelled DistrictIDColumn, and its string matches the
		/// DistrictID getter.
		/// </summary>
		public readonly static FieldNames.FieldName DistrictIDColumn = new FieldNames.FieldName("DistrictID");

		public readonly static FieldNames.FieldName NameColumn = new FieldNames.FieldName("Name");

		public readonly static FieldNames.FieldName CodeColumn = new FieldNames.FieldName("Code");

		public readonly static FieldNames.FieldName OkatoColumn = new FieldNames.FieldName("Okato");

		public readonly static FieldNames.FieldName DistrictTypeColumn = new FieldNames.FieldName("DistrictType");

		public readonly static FieldNames.FieldName ActualStatusColumn = new FieldNames.FieldName("ActualStatus");

		public readonly static FieldNames.FieldName CityColumn = new FieldNames.FieldName("City");
		#endregion
		#endregion
	}
}
