namespace MedicalCodes
{
		using System;
		using Common.Data;
		using EntityModels;
		using Data2;
		using Domain;
		using Types;
		using Runtime2;
		using FieldNames;
		using MoLicenses;
		using Medical.OrgRegistry;
		
	/// <summary>
	/// Persistent record of the IXRARIX.MO_MEDICAL_TYPE data set, tying a medical type to an
	/// organisation and a licence.
	/// </summary>
	[Serializable()]
	public class MedicalType : PersistentObjectBase
	{

		/// <summary>
		/// The data set name must match the one passed in Create and FindByKey.
		/// </summary>
		public MedicalType() : base("IXRARIX.MO_MEDICAL_TYPE")
		{
		}

		/// <param name = "DataName">表集合名</param>
		protected MedicalType(string DataName) : base(DataName)
		{
		}

		/// <param name = "od">数据对象</param>
		/// <param name = "apartment">所属分区或表</param>
		/// <param name = "pkValue">主键值</param>
		protected MedicalType(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Required for [Serializable] deserialisation.
		/// </summary>
		protected MedicalType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <param name = "od">数据对象</param>
		/// <param name = "apartment">所属分区或表</param>
		/// <param name = "pkValue">主键值</param>
		protected override EntityInstance CreateWith(ObjectDefinition od, Session apartment, object pkValue)
		{
			// Must return this class so the casts in Create and FindByKey hold.
			return new MedicalType(od, apartment, pkValue);
		}

		protected override EntityInstance Duplicate()
		{
			// Copies stay in the data set of the source instance.
			return new MedicalType(EntityHelper.GetDataName(this));
		}

		#region Properties

		/// <summary>
		/// Gets the MoMedicalTypeID
		/// </summary>
		public IdValue MoMedicalTypeID
		{
			get{return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoMedicalTypeID");}
		}

		/// <summary>
		/// Gets or sets the V008MedicalType
		/// </summary>
		public IxrarixMedicalType.MedicalType V008MedicalType
		{
			// The property type is qualified with IxrarixMedicalType because this class has the
			// same short name.
			get{return (IxrarixMedicalType.MedicalType)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "V008MedicalType")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "V008MedicalType"), value);}
		}

		/// <summary>
		/// Gets or sets the F003Mo
		/// </summary>
		public MedicalOrgForm F003Mo
		{
			get{return (MedicalOrgForm)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "F003Mo")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "F003Mo"), value);}
		}

		/// <summary>
		/// Gets or sets the MoLicense
		/// </summary>
		public MoLicense MoLicense
		{
			get{return (MoLicense)(ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicense")));}
			set{ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "MoLicense"), value);}
		}



		#endregion

		#region static members

		/// <summary>
		/// get MedicalType instance
		/// </summary>
		/// <param name = "force">from database</param>
		/// <param name = "session">session</param>
		/// <returns></returns>
		public static new MedicalType Create(bool force = true, Session session = null)
		{
			// Null session creates through the factory; a given session loads within it.
			return (object)session == null ? (MedicalType)EntityFactory.Create("IXRARIX.MO_MEDICAL_TYPE", force) : (MedicalType)EntityLoader.Load(session, "IXRARIX.MO_MEDICAL_TYPE", force);
		}

		/// <summary>
		/// get MedicalType instance
		/// </summary>
		/// <param name = "filter">filter</param>
		/// <param name = "session">session</param>
		/// <returns></returns>
		public static MedicalType FindByKey(object filter, Session session = null)
		{
			// Same session rule as Create.
			return (object)session == null ? (MedicalType)EntityCreator.Find("IXRARIX.MO_MEDICAL_TYPE", filter) : (MedicalType)EntityFinder.Find(session, "IXRARIX.MO_MEDICAL_TYPE", filter);
		}
	#endregion

		#region Field Names

		/// <summary>
		/// Names must equal the literals in the property accessors.
		/// </summary>
		public static readonly FieldNames.FieldName MoMedicalTypeIDField = new FieldName("MoMedicalTypeID");
		public static readonly FieldNames.FieldName V008MedicalTypeField = new FieldName("V008MedicalType");
		public static readonly FieldNames.FieldName F003MoField = new FieldName("F003Mo");
		public static readonly FieldNames.FieldName MoLicenseField = new FieldName("MoLicense");

		#endregion
	}
}
