namespace Licensing
{
		using System;
		using Common.Data;
		using EntityModels;
		using Data2;
		using Domain;
		using Types;
		using Values;
		using EntitySets;
		using Runtime2;
		using FieldNames;
		using Insurance3;
		using Profiles;
		
	/// <summary>
	/// Persistent record of the IXRARIX.MO_LICENSE_PROFILE data set; every field is read through
	/// the entity's field collection by name, so a renamed column must be renamed in the string
	/// literals here and in the field-name constants together.
	/// </summary>
	[Serializable()]
	public class LicenseProfile : PersistentObjectBase
	{

		/// <summary>
		/// The data set name here must match the one used by Create and FindByKey, or a new
		/// instance and a loaded one would belong to different sets.
		/// </summary>
		public LicenseProfile() : base("IXRARIX.MO_LICENSE_PROFILE")
		{
		}

		/// <param name = "DataName">表集合名</param>
		protected LicenseProfile(string DataName) : base(DataName)
		{
		}

		/// <param name = "od">数据对象</param>
		/// <param name = "apartment">所属分区或表</param>
		/// <param name = "pkValue">主键值</param>
		protected LicenseProfile(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Needed for [Serializable] to rebuild the object; removing it breaks deserialisation of
		/// stored or transferred instances.
		/// </summary>
		protected LicenseProfile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <param name = "od">数据对象</param>
		/// <param name = "apartment">所属分区或表</param>
		/// <param name = "pkValue">主键值</param>
		protected override EntityInstance CreateWith(ObjectDefinition od, Session apartment, object pkValue)
		{
			// Called by the data layer when it builds an instance for a known key; it must return
			// this class so the casts in Create and FindByKey succeed.
			return new LicenseProfile(od, apartment, pkValue);
		}

		protected override EntityInstance Duplicate()
		{
			// Keeps the data set name of the current instance rather than the default one, so a
			// copy of an instance from another set stays in that set.
			return new LicenseProfile(EntityHelper.GetDataName(this));
		}

		#region Properties

		/// <summary>
		/// Gets the DateBegin
		/// </summary>
		public DateValue DateBegin
		{
			get{return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DateBegin");}
		}

		/// <summary>
		/// Gets the MoLicenseProfileID
		/// </summary>
		public IdValue MoLicenseProfileID
		{
			get{return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicenseProfileID");}
		}

		/// <summary>
		/// Gets the DateEnd
		/// </summary>
		public DateValue DateEnd
		{
			get{return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DateEnd");}
		}

		/// <summary>
		/// Gets or sets the MoLicenseUslOk
		/// </summary>
		public LicenseUslOk MoLicenseUslOk
		{
			// Reference fields are converted to entities on read; the cast fails if the stored
			// reference is of another entity type.
			get{return (LicenseUslOk)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicenseUslOk")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicenseUslOk"), value);}
		}

		/// <summary>
		/// Gets or sets the V002Profile
		/// </summary>
		public Profile V002Profile
		{
			get{return (Profile)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "V002Profile")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "V002Profile"), value);}
		}

		/// <summary>
		/// Gets the MoAddressLicenseWorks
		/// </summary>
		public EntityCollection MoAddressLicenseWorks
		{
			// Read-only collection; members are added or removed through the returned collection,
			// not by assignment.
			get{return (EntityCollection)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoAddressLicenseWorks");}
		}



		#endregion

		#region static members

		/// <summary>
		/// get LicenseProfile instance
		/// </summary>
		/// <param name = "force">from database</param>
		/// <param name = "session">session</param>
		/// <returns></returns>
		public static new LicenseProfile Create(bool force = true, Session session = null)
		{
			// With no session, a new instance is made by the factory; with a session it is loaded
			// within that session. The cast to object makes the null test a plain reference check,
			// bypassing any == overload on Session.
			return (object)session == null ? (LicenseProfile)EntityFactory.Create("IXRARIX.MO_LICENSE_PROFILE", force) : (LicenseProfile)EntityLoader.Load(session, "IXRARIX.MO_LICENSE_PROFILE", force);
		}

		/// <summary>
		/// get LicenseProfile instance
		/// </summary>
		/// <param name = "filter">filter</param>
		/// <param name = "session">session</param>
		/// <returns></returns>
		public static LicenseProfile FindByKey(object filter, Session session = null)
		{
			// Same session rule as Create; a filter matching no record yields whatever the data
			// layer returns for no match.
			return (object)session == null ? (LicenseProfile)EntityCreator.Find("IXRARIX.MO_LICENSE_PROFILE", filter) : (LicenseProfile)EntityFinder.Find(session, "IXRARIX.MO_LICENSE_PROFILE", filter);
		}
	#endregion

		#region Field Names

		/// <summary>
		/// These names must equal the string literals used in the property accessors above.
		/// </summary>
		public static readonly FieldNames.FieldName DateBeginField = new FieldName("DateBegin");
		public static readonly FieldNames.FieldName MoLicenseProfileIDField = new FieldName("MoLicenseProfileID");
		public static readonly FieldNames.FieldName DateEndField = new FieldName("DateEnd");
		public static readonly FieldNames.FieldName MoLicenseUslOkField = new FieldName("MoLicenseUslOk");
		public static readonly FieldNames.FieldName V002ProfileField = new FieldName("V002Profile");
		public static readonly FieldNames.FieldName MoAddressLicenseWorksField = new FieldName("MoAddressLicenseWorks");

		#endregion
	}
}
