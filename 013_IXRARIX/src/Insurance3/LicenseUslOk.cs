namespace Insurance3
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
		using MoLicenses;
		using IxrarixMedicalTerms;
		using IxrarixMedicalType;
		
	/// <summary>
	/// Persistent record of the IXRARIX.MO_LICENSE_USL_OK data set, linking a licence to its
	/// medical terms and medical type, with a date range and its licence profiles.
	/// </summary>
	[Serializable()]
	public class LicenseUslOk : PersistentObjectBase
	{

		/// <summary>
		/// The data set name must stay identical to the literal in Create and FindByKey.
		/// </summary>
		public LicenseUslOk() : base("IXRARIX.MO_LICENSE_USL_OK")
		{
		}

		/// <param name = "DataName">表集合名</param>
		protected LicenseUslOk(string DataName) : base(DataName)
		{
		}

		/// <param name = "od">数据对象</param>
		/// <param name = "apartment">所属分区或表</param>
		/// <param name = "pkValue">主键值</param>
		protected LicenseUslOk(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Required for [Serializable]; without it stored or transferred instances cannot be
		/// rebuilt.
		/// </summary>
		protected LicenseUslOk(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <param name = "od">数据对象</param>
		/// <param name = "apartment">所属分区或表</param>
		/// <param name = "pkValue">主键值</param>
		protected override EntityInstance CreateWith(ObjectDefinition od, Session apartment, object pkValue)
		{
			// The data layer relies on this override to produce instances of this exact class for
			// a key.
			return new LicenseUslOk(od, apartment, pkValue);
		}

		protected override EntityInstance Duplicate()
		{
			// Copies keep the data set name of the source instance, not the default.
			return new LicenseUslOk(EntityHelper.GetDataName(this));
		}

		#region Properties

		/// <summary>
		/// Gets the MoLicenseUslOkID
		/// </summary>
		public IdValue MoLicenseUslOkID
		{
			get{return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicenseUslOkID");}
		}

		/// <summary>
		/// Gets the DateBegin
		/// </summary>
		public DateValue DateBegin
		{
			// DateBegin and DateEnd have getters only; they are written through the returned value
			// object, not by assigning the property.
			get{return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DateBegin");}
		}

		/// <summary>
		/// Gets the DateEnd
		/// </summary>
		public DateValue DateEnd
		{
			get{return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DateEnd");}
		}

		/// <summary>
		/// Gets or sets the MoLicense
		/// </summary>
		public MoLicense MoLicense
		{
			get{return (MoLicense)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicense")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicense"), value);}
		}

		/// <summary>
		/// Gets or sets the MedicalTerms
		/// </summary>
		public MedicalTerm MedicalTerms
		{
			get{return (MedicalTerm)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MedicalTerms")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MedicalTerms"), value);}
		}

		/// <summary>
		/// Gets or sets the MedicalType
		/// </summary>
		public IxrarixMedicalType.MedicalType MedicalType
		{
			// Fully qualified because the namespace MedicalCodes also declares a class named
			// MedicalType; the short name would be ambiguous.
			get{return (IxrarixMedicalType.MedicalType)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MedicalType")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MedicalType"), value);}
		}

		/// <summary>
		/// Gets the MoLicenseProfiles
		/// </summary>
		public EntityCollection MoLicenseProfiles
		{
			// The collection holds LicenseProfile records that point back here through their
			// MoLicenseUslOk field.
			get{return (EntityCollection)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicenseProfiles");}
		}



		#endregion

		#region static members

		/// <summary>
		/// get LicenseUslOk instance
		/// </summary>
		/// <param name = "force">from database</param>
		/// <param name = "session">session</param>
		/// <returns></returns>
		public static new LicenseUslOk Create(bool force = true, Session session = null)
		{
			// A null session means a fresh instance from the factory; otherwise it is loaded
			// inside the given session. The object cast keeps the null test a reference check.
			return (object)session == null ? (LicenseUslOk)EntityFactory.Create("IXRARIX.MO_LICENSE_USL_OK", force) : (LicenseUslOk)EntityLoader.Load(session, "IXRARIX.MO_LICENSE_USL_OK", force);
		}

		/// <summary>
		/// get LicenseUslOk instance
		/// </summary>
		/// <param name = "filter">filter</param>
		/// <param name = "session">session</param>
		/// <returns></returns>
		public static LicenseUslOk FindByKey(object filter, Session session = null)
		{
			// Lookup follows the same session rule as Create.
			return (object)session == null ? (LicenseUslOk)EntityCreator.Find("IXRARIX.MO_LICENSE_USL_OK", filter) : (LicenseUslOk)EntityFinder.Find(session, "IXRARIX.MO_LICENSE_USL_OK", filter);
		}
	#endregion

		#region Field Names

		/// <summary>
		/// Each name must equal the literal used by its property accessor.
		/// </summary>
		public static readonly FieldNames.FieldName MoLicenseUslOkIDField = new FieldName("MoLicenseUslOkID");
		public static readonly FieldNames.FieldName DateBeginField = new FieldName("DateBegin");
		public static readonly FieldNames.FieldName DateEndField = new FieldName("DateEnd");
		public static readonly FieldNames.FieldName MoLicenseField = new FieldName("MoLicense");
		public static readonly FieldNames.FieldName MedicalTermsField = new FieldName("MedicalTerms");
		public static readonly FieldNames.FieldName MedicalTypeField = new FieldName("MedicalType");
		public static readonly FieldNames.FieldName MoLicenseProfilesField = new FieldName("MoLicenseProfiles");

		#endregion
	}
}
