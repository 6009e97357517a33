/*
 * Models an expertise complaint, the parent record that the status, attachment and selected-case
 * entities in this set point back to through their ExpertiseComplaint references. Its own data is
 * a Guid identifier, several dates and string numbers, free-text declarant and description fields,
 * and references to a MEDICAL_REQUEST, an EXPERTISE_COMPLAINT_DECLARANT and an INSURED_POLICY.
 * Three ChildList properties expose the collections of dependent records. Every property reads
 * from the base Fields collection using the key constants. Callers get instances from GetInstance,
 * either new or by primary key, optionally scoped to an Apartment.
 */
using System;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Common;
using GEst.Expression;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	[Serializable]
	public class EXPERTISE_COMPLAINT : IESDataObject
	{
	#region Constants
		/// <summary>
		/// Fields keys for the scalar values; each must match its field name, because the
		/// properties below index Fields with them.
		/// </summary>
		public const string aExpertiseComplaintID					= "ExpertiseComplaintID";
		public const string aDateCreate								= "DateCreate";
		public const string aDirectDateIn							= "DirectDateIn";
		public const string aDirectNumberIn							= "DirectNumberIn";
		public const string aDirectDateOut							= "DirectDateOut";
		public const string aDirectNumerOut							= "DirectNumerOut";
		public const string aExpertiseComplaintDeclarantFree		= "ExpertiseComplaintDeclarantFree";
		public const string aDescription							= "Description";
		public const string aControlDate							= "ControlDate";
		/// <summary>
		/// Keys for the single-object references to a medical request, a declarant and an insured
		/// policy.
		/// </summary>
		public const string pMedicalRequest							= "MedicalRequest";
		public const string pExpertiseComplaintDeclarant			= "ExpertiseComplaintDeclarant";
		public const string pInsuredPolicy							= "InsuredPolicy";
		/// <summary>
		/// Keys for the three ChildList fields; unlike the reference keys, these name collections
		/// of dependent records.
		/// </summary>
		public const string cClaimStatus							= "ClaimStatus";
		public const string cExpertiseComplaintSluchs				= "ExpertiseComplaintSluchs";
		public const string cExpertiseAttachmentDocs				= "ExpertiseAttachmentDocs";
		public const string ObjectDescription						= "Жалоба";
		public const string _Entity									= "IES.EXPERTISE_COMPLAINT";

		// Поля объекта
		public readonly static StepString siaExpertiseComplaintID				= new StepString(aExpertiseComplaintID);
		public readonly static StepString siaDateCreate							= new StepString(aDateCreate);
		public readonly static StepString siaDirectDateIn						= new StepString(aDirectDateIn);
		public readonly static StepString siaDirectNumberIn						= new StepString(aDirectNumberIn);
		public readonly static StepString siaDirectDateOut						= new StepString(aDirectDateOut);
		public readonly static StepString siaDirectNumerOut						= new StepString(aDirectNumerOut);
		public readonly static StepString siaExpertiseComplaintDeclarantFree	= new StepString(aExpertiseComplaintDeclarantFree);
		public readonly static StepString siaDescription						= new StepString(aDescription);
		public readonly static StepString siaControlDate						= new StepString(aControlDate);
		public readonly static StepString sipMedicalRequest						= new StepString(pMedicalRequest);
		public readonly static StepString sipExpertiseComplaintDeclarant		= new StepString(pExpertiseComplaintDeclarant);
		public readonly static StepString sipInsuredPolicy						= new StepString(pInsuredPolicy);
		public readonly static StepString sicClaimStatus						= new StepString(cClaimStatus);
		public readonly static StepString sicExpertiseComplaintSluchs			= new StepString(cExpertiseComplaintSluchs);
		public readonly static StepString sicExpertiseAttachmentDocs			= new StepString(cExpertiseAttachmentDocs);
	#endregion

	#region Constructors
		public EXPERTISE_COMPLAINT(): base(_Entity)
		{
		}
		
		protected EXPERTISE_COMPLAINT(string DataName): base(DataName)
		{
		}

		/// <summary>
		/// Forwards the description, apartment and key to the base; KernelGetObject uses this
		/// constructor to build objects by primary key.
		/// </summary>
		protected EXPERTISE_COMPLAINT(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		protected EXPERTISE_COMPLAINT(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new EXPERTISE_COMPLAINT(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new EXPERTISE_COMPLAINT(DataName);
		}
	#endregion

	#region Properties
		/// <summary>
		/// Returns the GuidField itself rather than its value, so callers read or set the
		/// identifier through the field object.
		/// </summary>
		public GuidField ExpertiseComplaintID	=>	(GuidField)this.Fields[aExpertiseComplaintID];

		public DateTimeField DateCreate			=>	(DateTimeField)this.Fields[aDateCreate];

		public DateTimeField DirectDateIn		=>	(DateTimeField)this.Fields[aDirectDateIn];

		public StringField DirectNumberIn		=>	(StringField)this.Fields[aDirectNumberIn];

		public DateTimeField DirectDateOut		=>	(DateTimeField)this.Fields[aDirectDateOut];

		public StringField DirectNumerOut		=>	(StringField)this.Fields[aDirectNumerOut];

		/// <summary>
		/// The declarant appears twice: as free text in this field and as an object in
		/// ExpertiseComplaintDeclarant below.
		/// </summary>
		public StringField ExpertiseComplaintDeclarantFree	=>	(StringField)this.Fields[aExpertiseComplaintDeclarantFree];

		public StringField Description			=>	(StringField)this.Fields[aDescription];

		public DateTimeField ControlDate		=>	(DateTimeField)this.Fields[aControlDate];
		/// <summary>
		/// The getter casts the field's Value, so null stays null and a wrong type throws
		/// InvalidCastException; the setter stores the given object in the field.
		/// </summary>
		public MEDICAL_REQUEST MedicalRequest
		{
			get	=>	(MEDICAL_REQUEST)this.Fields[pMedicalRequest].Value;
			set	=>	this.Fields[pMedicalRequest].Value = value;
		}
		public EXPERTISE_COMPLAINT_DECLARANT ExpertiseComplaintDeclarant
		{
			get	=>	(EXPERTISE_COMPLAINT_DECLARANT)this.Fields[pExpertiseComplaintDeclarant].Value;
			set	=>	this.Fields[pExpertiseComplaintDeclarant].Value = value;
		}
		public INSURED_POLICY InsuredPolicy
		{
			get	=>	(INSURED_POLICY)this.Fields[pInsuredPolicy].Value;
			set	=>	this.Fields[pInsuredPolicy].Value = value;
		}
		/// <summary>
		/// Returns the whole ChildList, not one CLAIM_STATUS, even though the property name is
		/// singular; CLAIM_STATUS holds the reverse link in its ExpertiseComplaint property.
		/// </summary>
		public ChildList ClaimStatus			=>	(ChildList)this.Fields[cClaimStatus];
		/// <summary>
		/// Each EXPERTISE_COMPLAINT_SLUCH in this list links this complaint to a
		/// SCHET_SLUCH_ACCOMPLISHED record.
		/// </summary>
		public ChildList ExpertiseComplaintSluchs	=>	(ChildList)this.Fields[cExpertiseComplaintSluchs];
		/// <summary>
		/// EXPERTISE_ATTACHMENT_DOC records point back to this complaint through their
		/// ExpertiseComplaint property.
		/// </summary>
		public ChildList ExpertiseAttachmentDocs	=>	(ChildList)this.Fields[cExpertiseAttachmentDocs];

	#endregion

	#region Methods

		/// <summary>
		/// GetInstance() and GetInstance(false) both bind to this overload; the bool goes to the
		/// creator unchanged.
		/// </summary>
		public static EXPERTISE_COMPLAINT GetInstance(bool isNew=true, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (EXPERTISE_COMPLAINT)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (EXPERTISE_COMPLAINT)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Loads the complaint by key; a null apartment uses BaseObject.GetInstance, otherwise the
		/// given apartment resolves the key.
		/// </summary>
		public static EXPERTISE_COMPLAINT GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (EXPERTISE_COMPLAINT)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (EXPERTISE_COMPLAINT)apartment.GetInstance(_Entity, primaryKey);
		}
	#endregion
	}
}
