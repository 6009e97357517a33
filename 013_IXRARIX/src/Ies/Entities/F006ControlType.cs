/*
 * Defines four persistent entity classes, one per reference table, all built on the same pattern
 * over PersistentObjectBase. Each class binds itself to a fixed data name, such as
 * "IES.F006_CONTROL_TYPE", through its public constructor. The base class calls the
 * CreateFromRecord and CreateClone overrides to get instances of the right subclass. Read-only
 * properties fetch a column by name from the entity's field collection and cast it to a typed
 * value. Static Find and FindByKey methods pick a session-free or a session-bound lookup,
 * depending on whether a session is supplied, and cast the result to the class. Static
 * constructors build FieldName objects for the same column names the getters use.
 */
namespace Ies.Entities // IES.F006_CONTROL_TYPE
{
	// *** Таблица: Типы контрольной точки ***

	#region Entity

	[global::System.Serializable]
	public partial class ControlTypeEntity : global::Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds a new instance to the IES.F006_CONTROL_TYPE data name. This string must match the
		/// one FindControlType and FindControlTypeByKey search, or new instances and lookups would
		/// address different definitions.
		/// </summary>
		public ControlTypeEntity() : base("IES.F006_CONTROL_TYPE")
		{
		}

		/// <summary>
		/// Lets a caller supply the data name instead of the fixed one. CreateClone uses it so that
		/// a copy keeps whatever data name the source instance reports.
		/// </summary>
		protected ControlTypeEntity(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Builds an instance from an object definition, a session and a primary key value.
		/// CreateFromRecord forwards its three arguments here in the same order.
		/// </summary>
		protected ControlTypeEntity(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : base(od,apartment,pkValue)
		{
		}

		/// <summary>
		/// Pairs with the Serializable attribute: the serialization info and context are passed
		/// straight to the base constructor, which restores the instance.
		/// </summary>
		protected ControlTypeEntity(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info,context)
		{
		}

		/// <summary>
		/// The base calls this to get a ControlTypeEntity rather than a base instance. The
		/// parameter named ap is passed into the pkValue slot of the protected constructor.
		/// </summary>
		protected override global::EntityModels.EntityInstance CreateFromRecord(global::Data2.ObjectDefinition f,global::Domain.Session s,object ap)
 		{
			return new global::Ies.Entities.ControlTypeEntity(f, s, ap);
		}
		
		/// <summary>
		/// Returns a new ControlTypeEntity carrying the data name that EntityHelper.GetDataName
		/// reads from this instance. Only that name is passed to the new object here.
		/// </summary>
		protected override global::EntityModels.EntityInstance CreateClone()
		{
			return new global::Ies.Entities.ControlTypeEntity(global::Runtime2.EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Each getter looks up its column by name string in the collection from
		/// EntityAccess.GetFields and casts the result. A stored value of another type makes the
		/// cast fail with InvalidCastException. The name strings must stay identical to those in
		/// the static constructor.
		/// </summary>
		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue  VidIdentifier { 
			get { return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "IDVID"); }
		}

		public global::__ne48c0643124cfecc19c98cff.TextValue  VidName { 
			get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "VIDNAME"); }
		}

		/// <summary>
		/// DateBegin and DateEnd read DATEBEG and DATEEND as DateValue. The same two column names
		/// recur in every class of this file.
		/// </summary>
		public global::b48ed280d5714673a5a2285833469aac.DateValue  DateBegin { 
			get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEBEG"); }
		}

		public global::b48ed280d5714673a5a2285833469aac.DateValue  DateEnd { 
			get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEEND"); }
		}

		/// <summary>
		/// Typed as IdValue, unlike VidIdentifier, which is a CodeValue, so the two identifier
		/// columns come back as different value types.
		/// </summary>
		public global::Types.IdValue ControlTypeId { 
			get { return (global::Types.IdValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "F006ControlTypeID"); }
		}

		public global::__ne48c0643124cfecc19c98cff.TextValue  MigratedEntityName { 
			get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "MigratedEntityName"); }
		}

		/// <summary>
		/// WorkCoef is read as a MoneyValue, so the coefficient comes back in the monetary value
		/// type rather than as a plain number.
		/// </summary>
		public global::__nc5b769568b2452f55dc268ed.MoneyValue  WorkCoefficient { 
			get { return (global::__nc5b769568b2452f55dc268ed.MoneyValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "WorkCoef"); }
		}

	    /// <summary>
	    /// Follows the same column-lookup pattern on one line. Its CodeValue type is in a different
	    /// namespace from the one VidIdentifier uses, so the two code values are distinct types.
	    /// </summary>
	    public global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue  ControlType {get{return (global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "ControlType");}}
		
		/// <summary>
		/// With no session, the lookup goes through EntityFactory.Find with only the data name and
		/// the flag. With a session, EntityLoader.Find receives the session first. The flag
		/// defaults to true and is passed on as is. The result is cast to ControlTypeEntity, so an
		/// object of another class would throw InvalidCastException.
		/// </summary>
		public static global::Ies.Entities.ControlTypeEntity FindControlType(bool f=true, global::Domain.Session s=null) 
		{
			if (s==null)
			    return (global::Ies.Entities.ControlTypeEntity)global::Runtime2.EntityFactory.Find("IES.F006_CONTROL_TYPE", f);
			else
			    return (global::Ies.Entities.ControlTypeEntity)global::Runtime2.EntityLoader.Find(s,"IES.F006_CONTROL_TYPE", f);
		}

		/// <summary>
		/// Key lookup uses the same split: EntityCreator.FindByKey without a session,
		/// EntityFinder.FindByKey within one. The key is passed on as an object with no checks
		/// here, so its type must suit what the finder expects.
		/// </summary>
		public static global::Ies.Entities.ControlTypeEntity FindControlTypeByKey(object f, global::Domain.Session s=null) 
		{
			if (s==null)
			    return (global::Ies.Entities.ControlTypeEntity)global::Runtime2.EntityCreator.FindByKey("IES.F006_CONTROL_TYPE", f);
			else
			    return (global::Ies.Entities.ControlTypeEntity)global::Runtime2.EntityFinder.FindByKey(s,"IES.F006_CONTROL_TYPE", f);
		}

		/// <summary>
		/// Runs once, before the class is first used, and creates FieldName objects for all eight
		/// column names that the getters read.
		/// </summary>
		static ControlTypeEntity()
		{
			idVidField = new global::FieldNames.FieldName("IDVID");
			vidNameField = new global::FieldNames.FieldName("VIDNAME");
			dateBegField = new global::FieldNames.FieldName("DATEBEG");
			dateEndField = new global::FieldNames.FieldName("DATEEND");
			controlTypeIdField = new global::FieldNames.FieldName("F006ControlTypeID");
			migratedEntityNameField = new global::FieldNames.FieldName("MigratedEntityName");
			workCoefField = new global::FieldNames.FieldName("WorkCoef");
			controlTypeField = new global::FieldNames.FieldName("ControlType");
		}
	}
	#endregion
}
namespace Ies.Departments // IES.F007_DEPARTMENT
{
	// *** Таблица: Ведомства ***

	#region Entity

	[global::System.Serializable]
	public partial class DepartmentEntity : global::Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds new instances to IES.F007_DEPARTMENT, the same string that FindDepartment and
		/// FindDepartmentByKey search. The class follows the ControlTypeEntity pattern with five
		/// columns instead of eight.
		/// </summary>
		public DepartmentEntity() : base("IES.F007_DEPARTMENT")
		{
		}

		protected DepartmentEntity(string DataName) : base(DataName)
		{
		}

		protected DepartmentEntity(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : base(od,apartment,pkValue)
		{
		}

		protected DepartmentEntity(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info,context)
		{
		}

		/// <summary>
		/// Returns a DepartmentEntity so that records loaded for this data name come back as this
		/// class.
		/// </summary>
		protected override global::EntityModels.EntityInstance CreateFromRecord(global::Data2.ObjectDefinition f,global::Domain.Session s,object ap)
 		{
			return new global::Ies.Departments.DepartmentEntity(f, s, ap);
		}
		
		protected override global::EntityModels.EntityInstance CreateClone()
		{
			return new global::Ies.Departments.DepartmentEntity(global::Runtime2.EntityHelper.GetDataName(this));
		}

		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue  VedIdentifier { 
			get { return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "IDVED"); }
		}

		public global::__ne48c0643124cfecc19c98cff.TextValue  VedName { 
			get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "VEDNAME"); }
		}

		public global::b48ed280d5714673a5a2285833469aac.DateValue  DateBegin { 
			get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEBEG"); }
		}

		public global::b48ed280d5714673a5a2285833469aac.DateValue  DateEnd { 
			get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEEND"); }
		}

		/// <summary>
		/// F007DepartmentID is read as an IdValue, separate from the CodeValue read from IDVED.
		/// </summary>
		public global::Types.IdValue DepartmentId { 
			get { return (global::Types.IdValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "F007DepartmentID"); }
		}
		
		/// <summary>
		/// Without a session this uses the factory lookup, and with one it uses the session-bound
		/// loader. The flag is forwarded unchanged and defaults to true.
		/// </summary>
		public static global::Ies.Departments.DepartmentEntity FindDepartment(bool f=true, global::Domain.Session s=null) 
		{
			if (s==null)
			    return (global::Ies.Departments.DepartmentEntity)global::Runtime2.EntityFactory.Find("IES.F007_DEPARTMENT", f);
			else
			    return (global::Ies.Departments.DepartmentEntity)global::Runtime2.EntityLoader.Find(s,"IES.F007_DEPARTMENT", f);
		}

		/// <summary>
		/// Key lookup splits the same way between EntityCreator and EntityFinder, and the key is
		/// forwarded unchecked.
		/// </summary>
		public static global::Ies.Departments.DepartmentEntity FindDepartmentByKey(object f, global::Domain.Session s=null) 
		{
			if (s==null)
			    return (global::Ies.Departments.DepartmentEntity)global::Runtime2.EntityCreator.FindByKey("IES.F007_DEPARTMENT", f);
			else
			    return (global::Ies.Departments.DepartmentEntity)global::Runtime2.EntityFinder.FindByKey(s,"IES.F007_DEPARTMENT", f);
		}

		/// <summary>
		/// Creates FieldName objects for the five columns IDVED, VEDNAME, DATEBEG, DATEEND and
		/// F007DepartmentID once, before the class is first used.
		/// </summary>
		static DepartmentEntity()
		{
			idVedField = new global::FieldNames.FieldName("IDVED");
			vedNameField = new global::FieldNames.FieldName("VEDNAME");
			dateBegField = new global::FieldNames.FieldName("DATEBEG");
			dateEndField = new global::FieldNames.FieldName("DATEEND");
			departmentIdField = new global::FieldNames.FieldName("F007DepartmentID");
		}
	}
	#endregion
}
namespace Ies.OmsTypes // IES.F008_OMS_TYPE
{
	// *** Таблица: Типы полисов ОМС ***

	#region Entity

	[global::System.Serializable]
	public partial class OmsTypeEntity : global::Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds new instances to IES.F008_OMS_TYPE. Unlike the first two classes, it has no
		/// IdValue property, so DocumentIdentifier on IDDOC is its only identifier column.
		/// </summary>
		public OmsTypeEntity() : base("IES.F008_OMS_TYPE")
		{
		}

		protected OmsTypeEntity(string DataName) : base(DataName)
		{
		}

		protected OmsTypeEntity(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : base(od,apartment,pkValue)
		{
		}

		protected OmsTypeEntity(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info,context)
		{
		}

		protected override global::EntityModels.EntityInstance CreateFromRecord(global::Data2.ObjectDefinition f,global::Domain.Session s,object ap)
 		{
			return new global::Ies.OmsTypes.OmsTypeEntity(f, s, ap);
		}
		
		protected override global::EntityModels.EntityInstance CreateClone()
		{
			return new global::Ies.OmsTypes.OmsTypeEntity(global::Runtime2.EntityHelper.GetDataName(this));
		}

		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue  DocumentIdentifier { 
			get { return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "IDDOC"); }
		}

		public global::__ne48c0643124cfecc19c98cff.TextValue  DocumentName { 
			get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DOCNAME"); }
		}

		public global::b48ed280d5714673a5a2285833469aac.DateValue  DateBegin { 
			get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEBEG"); }
		}

		public global::b48ed280d5714673a5a2285833469aac.DateValue  DateEnd { 
			get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEEND"); }
		}

		/// <summary>
		/// RegionalCode is read as a TextValue, not a CodeValue, so it comes back in the same type
		/// as DocumentName.
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue  RegionalCode { 
			get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "RegionalCode"); }
		}
		
		/// <summary>
		/// Chooses EntityFactory.Find without a session and EntityLoader.Find with one, then casts
		/// the result to OmsTypeEntity.
		/// </summary>
		public static global::Ies.OmsTypes.OmsTypeEntity FindOmsType(bool f=true, global::Domain.Session s=null) 
		{
			if (s==null)
			    return (global::Ies.OmsTypes.OmsTypeEntity)global::Runtime2.EntityFactory.Find("IES.F008_OMS_TYPE", f);
			else
			    return (global::Ies.OmsTypes.OmsTypeEntity)global::Runtime2.EntityLoader.Find(s,"IES.F008_OMS_TYPE", f);
		}

		/// <summary>
		/// Looks up one record by key: through EntityCreator when no session is given, and through
		/// EntityFinder otherwise.
		/// </summary>
		public static global::Ies.OmsTypes.OmsTypeEntity FindOmsTypeByKey(object f, global::Domain.Session s=null) 
		{
			if (s==null)
			    return (global::Ies.OmsTypes.OmsTypeEntity)global::Runtime2.EntityCreator.FindByKey("IES.F008_OMS_TYPE", f);
			else
			    return (global::Ies.OmsTypes.OmsTypeEntity)global::Runtime2.EntityFinder.FindByKey(s,"IES.F008_OMS_TYPE", f);
		}

		/// <summary>
		/// Builds FieldName objects for the five column names read by the getters, in the same
		/// order as the properties.
		/// </summary>
		static OmsTypeEntity()
		{
			documentIdField = new global::FieldNames.FieldName("IDDOC");
			documentNameField = new global::FieldNames.FieldName("DOCNAME");
			dateBegField = new global::FieldNames.FieldName("DATEBEG");
			dateEndField = new global::FieldNames.FieldName("DATEEND");
			regionalCodeField = new global::FieldNames.FieldName("RegionalCode");
		}
	}
	#endregion
}
namespace Ies.InsuredStatuses // IES.F009_INSURED_STATUS
{
	// *** Таблица: Статусы (F009) ***

	#region Entity

	[global::System.Serializable]
	public partial class InsuredStatusEntity : global::Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds new instances to IES.F009_INSURED_STATUS. With four columns, this is the smallest
		/// of the four classes.
		/// </summary>
		public InsuredStatusEntity() : base("IES.F009_INSURED_STATUS")
		{
		}

		protected InsuredStatusEntity(string DataName) : base(DataName)
		{
		}

		protected InsuredStatusEntity(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : base(od,apartment,pkValue)
		{
		}

		protected InsuredStatusEntity(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info,context)
		{
		}

		protected override global::EntityModels.EntityInstance CreateFromRecord(global::Data2.ObjectDefinition f,global::Domain.Session s,object ap)
 		{
			return new global::Ies.InsuredStatuses.InsuredStatusEntity(f, s, ap);
		}
		
		protected override global::EntityModels.EntityInstance CreateClone()
		{
			return new global::Ies.InsuredStatuses.InsuredStatusEntity(global::Runtime2.EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// These column names are written in mixed case, IDStatus and StatusName, unlike IDVID or
		/// IDDOC. The getters and the static constructor must use identical strings.
		/// </summary>
		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue  StatusIdentifier { 
			get { return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "IDStatus"); }
		}

		public global::__ne48c0643124cfecc19c98cff.TextValue  StatusName { 
			get { return (global::__ne48c0643124cfecc19c98cff.TextValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "StatusName"); }
		}

		public global::b48ed280d5714673a5a2285833469aac.DateValue  DateBegin { 
			get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEBEG"); }
		}

		public global::b48ed280d5714673a5a2285833469aac.DateValue  DateEnd { 
			get { return (global::b48ed280d5714673a5a2285833469aac.DateValue)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "DATEEND"); }
		}
		
		/// <summary>
		/// Uses EntityFactory.Find without a session and EntityLoader.Find with one, and casts the
		/// result to InsuredStatusEntity.
		/// </summary>
		public static global::Ies.InsuredStatuses.InsuredStatusEntity FindInsuredStatus(bool f=true, global::Domain.Session s=null) 
		{
			if (s==null)
			    return (global::Ies.InsuredStatuses.InsuredStatusEntity)global::Runtime2.EntityFactory.Find("IES.F009_INSURED_STATUS", f);
			else
			    return (global::Ies.InsuredStatuses.InsuredStatusEntity)global::Runtime2.EntityLoader.Find(s,"IES.F009_INSURED_STATUS", f);
		}

		/// <summary>
		/// Key lookup uses the same split between EntityCreator.FindByKey and
		/// EntityFinder.FindByKey.
		/// </summary>
		public static global::Ies.InsuredStatuses.InsuredStatusEntity FindInsuredStatusByKey(object f, global::Domain.Session s=null) 
		{
			if (s==null)
			    return (global::Ies.InsuredStatuses.InsuredStatusEntity)global::Runtime2.EntityCreator.FindByKey("IES.F009_INSURED_STATUS", f);
			else
			    return (global::Ies.InsuredStatuses.InsuredStatusEntity)global::Runtime2.EntityFinder.FindByKey(s,"IES.F009_INSURED_STATUS", f);
		}

		/// <summary>
		/// Creates FieldName objects for the four columns the getters read. DATEBEG and DATEEND use
		/// the same strings as in the other three classes.
		/// </summary>
		static InsuredStatusEntity()
		{
			idStatusField = new global::FieldNames.FieldName("IDStatus");
			statusNameField = new global::FieldNames.FieldName("StatusName");
			dateBegField = new global::FieldNames.FieldName("DATEBEG");
			dateEndField = new global::FieldNames.FieldName("DATEEND");
		}
	}
	#endregion
}
