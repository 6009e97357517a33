/*
 * Maps one "IES.EXPERTISE_COMPLAINT" record to typed properties, each read by string field name
 * through FieldAccessor on the instance given by EntityAccess. The dates, the incoming and
 * outgoing numbers, the free-text declarant, the description and the control date are read-only
 * values. The MedicalRequest, ExpertiseComplaintDeclarant and InsurancePolicyRecord references can
 * be set; they pass through ValueConverter on read and ValueWriter on write. Three fields come
 * back as EntityCollection objects with no setter, so the property itself cannot be reassigned.
 * ExpertiseAttachmentDoc and ExpertiseComplaintSluch each carry an ExpertiseComplaint reference
 * that points to this type.
 */
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using TextValues;
using DateValues;
using Collections;
using Expertise.Declarants;
using MedicalRequests;
using App.InsurancePolicy;

namespace Expertise.Complaints
{
    [System.Serializable]
	public class ExpertiseComplaint : PersistentObjectBase
	{
#region consts
		public static readonly FieldName ExpertiseComplaintIDField = new FieldName("ExpertiseComplaintID");
		public static readonly FieldName DateCreateField = new FieldName("DateCreate");
		public static readonly FieldName DirectDateInField = new FieldName("DirectDateIn");
		public static readonly FieldName DirectNumberInField = new FieldName("DirectNumberIn");
		public static readonly FieldName DirectDateOutField = new FieldName("DirectDateOut");
		/// <summary>
		/// DirectNumerOutField keeps the exact spelling that the DirectNumerOut property uses as
		/// its field literal, so both must change together.
		/// </summary>
		public static readonly FieldName DirectNumerOutField = new FieldName("DirectNumerOut");
		/// <summary>
		/// This free-text declarant field sits beside the typed ExpertiseComplaintDeclarant
		/// reference. They are separate fields, each read independently.
		/// </summary>
		public static readonly FieldName ExpertiseComplaintDeclarantFreeField = new FieldName("ExpertiseComplaintDeclarantFree");
		public static readonly FieldName DescriptionField = new FieldName("Description");
		public static readonly FieldName ControlDateField = new FieldName("ControlDate");
		public static readonly FieldName MedicalRequestField = new FieldName("MedicalRequest");
		public static readonly FieldName ExpertiseComplaintDeclarantField = new FieldName("ExpertiseComplaintDeclarant");
		public static readonly FieldName InsuredPolicyField = new FieldName("InsuredPolicy");
		/// <summary>
		/// The last three constants name collection fields. Their properties cast to
		/// EntityCollection, so the mapped field must produce that type or the getter throws
		/// InvalidCastException.
		/// </summary>
		public static readonly FieldName ClaimStatusField = new FieldName("ClaimStatus");
		public static readonly FieldName ExpertiseComplaintSluchsField = new FieldName("ExpertiseComplaintSluchs");
		public static readonly FieldName ExpertiseAttachmentDocsField = new FieldName("ExpertiseAttachmentDocs");
#endregion
#region .ctor
		public ExpertiseComplaint(): base("IES.EXPERTISE_COMPLAINT") {}
		protected ExpertiseComplaint(string DataName): base(DataName){}
		protected ExpertiseComplaint(ObjectDefinition od, Session apartment, System.Object pkValue): base(od, apartment, pkValue) {}
		protected ExpertiseComplaint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context){}
		  
		/// <summary>
		/// Returns a new ExpertiseComplaint bound to the given definition, session and key.
		/// Whatever is built through this override therefore has the concrete type rather than the
		/// base type.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, System.Object ap){
			return new ExpertiseComplaint(f, s, ap);
		}
		protected override EntityInstance CopyEntity(){ 
			// The copy takes this instance's data name from EntityHelper.GetDataName, not the
			// fixed string. An instance created with another data name keeps it in its copy.
			return new ExpertiseComplaint(EntityHelper.GetDataName(this)); }

#endregion
#region props
		public IdValue ExpertiseComplaintID{ get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaintID"); }}
		public DateValue DateCreate{ get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "DateCreate"); }}
		public DateValue DirectDateIn{ get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "DirectDateIn"); }}
		public TextValue DirectNumberIn{ get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "DirectNumberIn"); }}
		public DateValue DirectDateOut{ get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "DirectDateOut"); }}
		public TextValue DirectNumerOut{ get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "DirectNumerOut"); }}
		public TextValue ExpertiseComplaintDeclarantFree{ get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaintDeclarantFree"); }}
		public TextValue Description{ get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "Description"); }}
		public DateValue ControlDate{ get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ControlDate"); }}
		/// <summary>
		/// Each reference getter and setter looks its field up again by name on every call, and
		/// this class holds no cached state. Two reads can therefore see different values if the
		/// field changes between them.
		/// </summary>
		public MedicalRequest MedicalRequest{ get { return (MedicalRequest)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "MedicalRequest"));}
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "MedicalRequest"), value); }}
		public ExpertiseComplaintDeclarant ExpertiseComplaintDeclarant{ get { return (ExpertiseComplaintDeclarant)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaintDeclarant"));}
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaintDeclarant"), value); }}
		public InsurancePolicyRecord InsuredPolicy{ get { return (InsurancePolicyRecord)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "InsuredPolicy"));}
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "InsuredPolicy"), value); }}
		/// <summary>
		/// ClaimStatus is returned as an EntityCollection, not as a single value.
		/// </summary>
		public EntityCollection ClaimStatus{ get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ClaimStatus"); }}
		public EntityCollection ExpertiseComplaintSluchs{ get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaintSluchs"); }}
		public EntityCollection ExpertiseAttachmentDocs{ get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseAttachmentDocs"); }}

		/// <summary>
		/// The flag f is forwarded unchanged. Only the presence of s decides between
		/// EntityFactory.Create and EntityLoader.Create.
		/// </summary>
		public static ExpertiseComplaint Create(bool f = true, Session s = null){
			if(s==null)
			{ return (ExpertiseComplaint)EntityFactory.Create("IES.EXPERTISE_COMPLAINT", f); }
			return (ExpertiseComplaint)EntityLoader.Create(s, "IES.EXPERTISE_COMPLAINT", f); }

		/// <summary>
		/// The key f is passed on as an object with no check here. A null result from either lookup
		/// stays null after the cast, while a result of another type throws InvalidCastException.
		/// </summary>
		public static ExpertiseComplaint FindByKey(System.Object f, Session s = null){
			if(s==null)
			{ return (ExpertiseComplaint)EntityCreator.FindByKey("IES.EXPERTISE_COMPLAINT", f); }
			return (ExpertiseComplaint)EntityFinder.FindByKey(s, "IES.EXPERTISE_COMPLAINT", f);}
#endregion
	}
}
