/*
 * Defines the persistent entity stored under the data name "IES.MEDICAL_REQUEST", with typed
 * accessors for its fields, single relations and child collections. Every accessor looks up the
 * entity's field set and takes a field by its string name on each call, so the class holds no
 * state of its own. Static loaders pick a session-free or session-bound path depending on whether
 * a session is passed. The overrides add the IsArchive field to the access rules, and the
 * ExpertRequest field only under an ArchiveRule. They also turn off lazy values for the type and
 * id, compute the SMO field for users holding the "SMO" role, and switch the change context to
 * editable after an item is post-processed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Accounts;
using App.MedicalExpertise;
using ArchiveRules;
using ChangeContexts;
using ChangeInfos;
using CodeValues;
using ColumnSets;
using Common.Data;
using Data2;
using DateValues;
using Domain;
using EntityCollections;
using EntityModels;
using EntityNameRefs;
using ExpertRecords;
using ExpertRequestModels;
using FieldContexts;
using FieldNames;
using FlagValues;
using HealthInsurer.Registry;
using Ies.Entities;
using Medical.OrgRegistry;
using Medical.Schets;
using OmsInvoices;
using ParameterValues;
using Runtime2;
using Staff;
using TextValues;
using Tfoms.Reporting;
using Types;
using ValidationContexts;
using ValidationResults;



namespace MedicalRequests
{
	#region MedicalRequest class
	/// <summary>
	/// Each property cast assumes the stored field object has the matching value type; a mismatch
	/// fails at the cast when the property is read, not when the entity is loaded.
	/// </summary>
	[Serializable]
	
	public class MedicalRequest : PersistentObjectBase
	{
		#region Constructors
		/// <summary>
		/// Create a new object instance.
		/// 
		/// </summary>
		public MedicalRequest() : base("IES.MEDICAL_REQUEST") {}
		/// <summary>
		/// Lets CreateClone give the copy the same data name as the source instance instead of the
		/// fixed default.
		/// </summary>
		protected MedicalRequest(string DataName) : base(DataName) { }
		/// <summary>
		/// Called by CreateInstance when the framework materialises a row for a given definition,
		/// session and key.
		/// </summary>
		protected MedicalRequest(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Deserialization constructor that the [Serializable] attribute pattern needs; it only
		/// forwards to the base.
		/// </summary>
		protected MedicalRequest(SerializationInfo info, StreamingContext context) : base(info, context){ }
		/// <summary>
		/// Makes instances built by the framework come back as MedicalRequest, so the casts in
		/// LoadOrNew and LoadByKey succeed.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object key)
		{
			return new MedicalRequest(definition, session, key);
		}
		/// <summary>
		/// Uses the data name read from this instance rather than "IES.MEDICAL_REQUEST", so a clone
		/// keeps whatever data name the source was created with.
		/// </summary>
		protected override EntityInstance CreateClone()
		{
			return new MedicalRequest(EntityHelper.GetDataName(this));
		}
		#endregion

		#region Attribute Access Entities

		
		/// <summary>
		/// Get MedicalRequestId
		/// </summary> 
		public IdValue MedicalRequestId
		{ 
			// The string key must match the column name exactly; it is the same text as
			// FieldMedicalRequestID below, and the two must be changed together.
			get { return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestID"); }			
		}	
		
		/// <summary>
		/// Get Number
		/// </summary> 
		public CodeValue Number
		{ 
			get { return (CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Number"); }			
		}	
		
		/// <summary>
		/// Get Date
		/// </summary> 
		public DateValue Date
		{ 
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Date"); }			
		}	
		
		/// <summary>
		/// Get DateStart
		/// </summary> 
		public DateValue DateStart
		{ 
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DateStart"); }			
		}	
		
		/// <summary>
		/// Get DateEnd
		/// </summary> 
		public DateValue DateEnd
		{ 
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DateEnd"); }			
		}	
		
		/// <summary>
		/// Get ItemsCount
		/// </summary> 
		public CodeValue ItemsCount
		{ 
			// ItemsCount is read as a CodeValue, the same wrapper type as Number, not as a numeric
			// value.
			get { return (CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ItemsCount"); }			
		}	
		
		/// <summary>
		/// Get DateCreate
		/// </summary> 
		public DateValue DateCreate
		{ 
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DateCreate"); }			
		}	
		
		/// <summary>
		/// Get ExpertiseDate
		/// </summary> 
		public DateValue ExpertiseDate
		{ 
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseDate"); }			
		}	
		
		/// <summary>
		/// Get DateActs
		/// </summary> 
		public DateValue DateActs
		{ 
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DateActs"); }			
		}	
		
		/// <summary>
		/// Get ExpertiseStop
		/// </summary> 
		public DateValue ExpertiseStop
		{ 
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseStop"); }			
		}	
		
		/// <summary>
		/// Get IsArchive
		/// </summary> 
		public FlagValue IsArchive
		{ 
			get { return (FlagValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "IsArchive"); }			
		}	
		
		/// <summary>
		/// Get ProvisionDate
		/// </summary> 
		public DateValue ProvisionDate
		{ 
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ProvisionDate"); }			
		}	
		
		/// <summary>
		/// Get Description
		/// </summary> 
		public TextValue Description
		{ 
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Description"); }			
		}	
		
		/// <summary>
		/// Get IsMultiEkmp
		/// </summary> 
		public FlagValue IsMultiEkmp
		{ 
			// The field key is "IsMultiEKMP" with upper-case letters, matching FieldIsMultiEKMP,
			// even though the property is spelled IsMultiEkmp.
			get { return (FlagValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "IsMultiEKMP"); }			
		}	
		
		#endregion
		
		#region Relation Access Entities

		
		/// <summary>
		/// Get or set MedicalExpertise
		/// </summary>
		public MedicalExpertise2 MedicalExpertise
		{
			// The raw field is turned into an entity by ValueConverter.ToEntity and then cast; the
			// setter writes into the same field object instead of replacing it.
			get { return (MedicalExpertise2) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertise")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertise"), value); }
		}
		
		/// <summary>
		/// Get or set Mo
		/// </summary>
		public MedicalOrgForm Mo
		{
			get { return (MedicalOrgForm) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Mo")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Mo"), value); }
		}
		
		/// <summary>
		/// Get or set Users
		/// </summary>
		public User Users
		{
			get { return (User) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"), value); }
		}
		
		/// <summary>
		/// Get or set Expert
		/// </summary>
		public ExpertEntity Expert
		{
			get { return (ExpertEntity) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Expert")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Expert"), value); }
		}
		
		/// <summary>
		/// Get or set Tfoms
		/// </summary>
		public TerritorialFundRecord Tfoms
		{
			get { return (TerritorialFundRecord) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Tfoms")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Tfoms"), value); }
		}
		
		/// <summary>
		/// Get or set F006ControlType
		/// </summary>
		public ControlTypeEntity F006ControlType
		{
			get { return (ControlTypeEntity) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "F006ControlType")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F006ControlType"), value); }
		}
		
		/// <summary>
		/// Get or set Worker
		/// </summary>
		public Worker Worker
		{
			get { return (Worker) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Worker")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Worker"), value); }
		}
		
		/// <summary>
		/// Get or set ExpertRequest
		/// </summary>
		public ExpertRequest ExpertRequest
		{
			get { return (ExpertRequest) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertRequest")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertRequest"), value); }
		}
		
		/// <summary>
		/// Get list of MedicalExpertiseSchets
		/// </summary>
		public EntityCollection MedicalExpertiseSchets
		{
			// Collection properties have no setter; callers get the collection object held in the
			// field itself.
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchets"); }
		}
		
		/// <summary>
		/// Get list of MedicalRequestItems
		/// </summary>
		public EntityCollection MedicalRequestItems
		{
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItems"); }
		}
		
		/// <summary>
		/// Get list of MedicalRequestSchets
		/// </summary>
		public EntityCollection MedicalRequestSchets
		{
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestSchets"); }
		}
		
		/// <summary>
		/// Get list of MedicalErrors
		/// </summary>
		public EntityCollection MedicalErrors
		{
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalErrors"); }
		}
		
		/// <summary>
		/// Get list of MedicalActs
		/// </summary>
		public EntityCollection MedicalActs
		{
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalActs"); }
		}
		
		/// <summary>
		/// Get list of MainMedicalActs
		/// </summary>
		public EntityCollection MainMedicalActs
		{
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MainMedicalActs"); }
		}
		
		/// <summary>
		/// Get list of MedicalRequestExperts
		/// </summary>
		public EntityCollection MedicalRequestExperts
		{
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestExperts"); }
		}
		
		/// <summary>
		/// Get list of MedicalRequestSubitems
		/// </summary>
		public EntityCollection MedicalRequestSubitems
		{
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestSubitems"); }
		}
		
		/// <summary>
		/// Get list of MedicalRequestDocuments
		/// </summary>
		public EntityCollection MedicalRequestDocuments
		{
			get { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestDocuments"); }
		}
		
		#endregion
		#region Static Functions
		

		
		/// <summary>
		/// Without a session the load goes through EntityFactory; with one it goes through
		/// EntityLoader bound to that session. The create flag is passed through unchanged in both
		/// paths.
		/// </summary>
		public static MedicalRequest LoadOrNew(bool create = true, Session session = null)
		{
			if (session == null) return (MedicalRequest) EntityFactory.Load("IES.MEDICAL_REQUEST", create);
			return (MedicalRequest) EntityLoader.Load(session, "IES.MEDICAL_REQUEST", create);
		}
		/// <summary>
		/// Same split as LoadOrNew: EntityCreator when no session is given, EntityFinder scoped to
		/// the given session otherwise.
		/// </summary>
		public static MedicalRequest LoadByKey(object key, Session session = null)
		{
			if (session == null) return (MedicalRequest) EntityCreator.Load("IES.MEDICAL_REQUEST", key);
			return (MedicalRequest) EntityFinder.Find(session, "IES.MEDICAL_REQUEST", key);
		}
		#endregion	



    #region Attribute Names
    
	/// <summary>
	/// Name constants for the rules and lookups below; each string must stay identical to the key
	/// used by the matching property above.
	/// </summary>
	public static readonly FieldName FieldMedicalRequestID = new FieldName("MedicalRequestID");
	
	public static readonly FieldName FieldNumber = new FieldName("Number");
	
	public static readonly FieldName FieldDate = new FieldName("Date");
	
	public static readonly FieldName FieldDateStart = new FieldName("DateStart");
	
	public static readonly FieldName FieldDateEnd = new FieldName("DateEnd");
	
	public static readonly FieldName FieldItemsCount = new FieldName("ItemsCount");
	
	public static readonly FieldName FieldDateCreate = new FieldName("DateCreate");
	
	public static readonly FieldName FieldExpertiseDate = new FieldName("ExpertiseDate");
	
	public static readonly FieldName FieldDateActs = new FieldName("DateActs");
	
	public static readonly FieldName FieldExpertiseStop = new FieldName("ExpertiseStop");
	
	public static readonly FieldName FieldIsArchive = new FieldName("IsArchive");
	
	public static readonly FieldName FieldProvisionDate = new FieldName("ProvisionDate");
	
	public static readonly FieldName FieldDescription = new FieldName("Description");
	
	public static readonly FieldName FieldIsMultiEKMP = new FieldName("IsMultiEKMP");
	
	public static readonly FieldName FieldMedicalExpertise = new FieldName("MedicalExpertise");
	
	public static readonly FieldName FieldMo = new FieldName("Mo");
	
	public static readonly FieldName FieldUsers = new FieldName("Users");
	
	public static readonly FieldName FieldExpert = new FieldName("Expert");
	
	public static readonly FieldName FieldTfoms = new FieldName("Tfoms");
	
	public static readonly FieldName FieldF006ControlType = new FieldName("F006ControlType");
	
	public static readonly FieldName FieldWorker = new FieldName("Worker");
	
	public static readonly FieldName FieldExpertRequest = new FieldName("ExpertRequest");
	
	public static readonly FieldName FieldMedicalExpertiseSchets = new FieldName("MedicalExpertiseSchets");
	
	public static readonly FieldName FieldMedicalRequestItems = new FieldName("MedicalRequestItems");
	
	public static readonly FieldName FieldMedicalRequestSchets = new FieldName("MedicalRequestSchets");
	
	public static readonly FieldName FieldMedicalErrors = new FieldName("MedicalErrors");
	
	public static readonly FieldName FieldMedicalActs = new FieldName("MedicalActs");
	
	public static readonly FieldName FieldMainMedicalActs = new FieldName("MainMedicalActs");
	
	public static readonly FieldName FieldMedicalRequestExperts = new FieldName("MedicalRequestExperts");
	
	public static readonly FieldName FieldMedicalRequestSubitems = new FieldName("MedicalRequestSubitems");
	
	public static readonly FieldName FieldMedicalRequestDocuments = new FieldName("MedicalRequestDocuments");
	
	/// <summary>
	/// SMO has no typed property here; its value is produced only in ProcessFieldValue for users
	/// holding the SMO role.
	/// </summary>
	public static readonly FieldName FieldSMO = new FieldName("SMO");
	#endregion

		/// <summary>
		/// Starts from the base rule set and appends to it. IsArchive is added for every context,
		/// and ExpertRequest only when the context is an ArchiveRule.
		/// </summary>
		public override ValidationResult CreateAccessRules(ValidationContext f)
		{
			ValidationResult s = base.CreateAccessRules(f);
			MemberAppender.Append(s, FieldIsArchive);
			if (f is ArchiveRule)
			{
				MemberAppender.Append(s, FieldExpertRequest);
			}
			return s;
		}

		/// <summary>
		/// The base relations are set up first, so the two lazy-value switches apply to relations
		/// that already exist.
		/// </summary>
		protected override void InitializeRelations()
		{
			base.InitializeRelations();
			// Turns off lazy values for the declaring type and the id, so both are held as real
			// values and not deferred.
			LazyInitialization.SetUseLazyValue(EntityProperties.GetDeclaringType(this), false);
			LazyInitialization.SetUseLazyValue(EntityProperties.GetId(this), false);
		}

		/// <summary>
		/// For users holding the "SMO" role, a read of the SMO field is replaced by a semicolon-joined
		/// list of insurer short names taken from the linked schets; the base value is never used
		/// for it. Every other field goes through the base processing.
		/// </summary>
		protected override void ProcessFieldValue(FieldContext field, FieldName name)
		{
			// The user is taken from the session of the field context being processed, so the role
			// check follows the caller's session and not the session that loaded this entity.
			if (FieldSMO.Equals(name) && RoleChecker.HasRole(SessionReader.GetUser(FieldContextReader.GetSession(field)), "SMO")){
				string value = string.Empty;
				// Used only as a set of names already written, so each short name appears once, in
				// the order it was first seen.
				var hs = new Dictionary<string, bool>();

				// With no linked schets the loop does not run, and the SMO field is written as an
				// empty string.
				foreach (EntityInstance schet in MedicalExpertiseSchets) {
					// Follows the path from the schet link to the IES.OMS_SCHET entity, then its
					// Smo relation, then the insurer short-name column.
					string q = PathReader.ReadString((MedicalExpertiseSchet) schet,
						new ColumnSet(new ParameterValue[] { MedicalExpertiseSchet.FieldSchet, new EntityNameRef("IES.OMS_SCHET"), OmsSchet.FieldSmo, SmoRecord.smoShortNameKey }));
					if (!hs.ContainsKey(q)) {
						hs[q] = true;
						// Format places the previous text, then the separator, then the new name.
						// For example, the names "A", "B", "A" give "A", then "A;B", and the
						// second "A" is skipped. An empty name seen first leaves value empty, so
						// the next name gets no leading separator.
						value = string.Format("{0}{2}{1}", value, q, string.IsNullOrEmpty(value) ? string.Empty : ";");
					}
				}

				// The computed string replaces the field value, and the base processing is not
				// called for this field.
				ValueWriter.SetValue(field, value);
			}
			else {
				base.ProcessFieldValue(field, name);
			}
		}

		/// <summary>
		/// Base post-processing runs first; the editable mode is set after it, so it is the mode in
		/// effect when this method returns.
		/// </summary>
		public override void PostProcessItem(ChangeContext context, EntityInstance item, string value, ChangeInfo change)
		{
			base.PostProcessItem(context, item, value, change);
			FieldRegistry.SetMode(context, EntityInstance.Editable);
		}
	}



	#endregion
}
