/*
 * Holds one status entry for a claim: a Guid identifier, a date, a Status choice, and references
 * to a CLAIM, a WORKER and an EXPERTISE_COMPLAINT. Scalar values come back as the field objects
 * themselves, while the three references read and write the field's Value with a cast. Every
 * property indexes the base Fields collection with the key constants below. Instances come from
 * the static GetInstance overloads, which use an Apartment when one is given and BaseObject
 * otherwise.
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
	public class CLAIM_STATUS : IESDataObject
	{
	#region Constants
		/// <summary>
		/// Each property indexes Fields with one of these keys, so a key and its field name must
		/// stay identical.
		/// </summary>
		public const string aClaimStatusID			= "ClaimStatusID";
		public const string aDate					= "Date";
		public const string chStatus				= "Status";
		public const string pClaim					= "Claim";
		public const string pWorker					= "Worker";
		public const string pExpertiseComplaint		= "ExpertiseComplaint";
		public const string ObjectDescription		= "Статус претензии";
		/// <summary>
		/// The public constructor and both GetInstance overloads pass this same entity name.
		/// </summary>
		public const string _Entity					= "IES.CLAIM_STATUS";

		// Поля объекта
		public readonly static StepString siaClaimStatusID				= new StepString(aClaimStatusID);
		public readonly static StepString siaDate						= new StepString(aDate);
		public readonly static StepString sichStatus					= new StepString(chStatus);
		public readonly static StepString sipClaim						= new StepString(pClaim);
		public readonly static StepString sipWorker						= new StepString(pWorker);
		public readonly static StepString sipExpertiseComplaint			= new StepString(pExpertiseComplaint);

		// Значения списков
		public static class _Status
		{
			/// <summary>
			/// Status choice values; 0 and 1 are the only ones declared here.
			/// </summary>
			public const int _0								= 0;
			public const int _1								= 1;

		}

	#endregion

	#region Constructors
		public CLAIM_STATUS(): base(_Entity)
		{
		}
		
		protected CLAIM_STATUS(string DataName): base(DataName)
		{
		}

		protected CLAIM_STATUS(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		protected CLAIM_STATUS(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}
		/// <summary>
		/// Builds this concrete class rather than the base, so an object made through this override
		/// can be cast to CLAIM_STATUS.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new CLAIM_STATUS(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new CLAIM_STATUS(DataName);
		}
	#endregion

	#region Properties
		public GuidField ClaimStatusID			=>	(GuidField)this.Fields[aClaimStatusID];

		public DateTimeField Date				=>	(DateTimeField)this.Fields[aDate];

		public ChoiceField Status				=>	(ChoiceField)this.Fields[chStatus];
		public CLAIM Claim
		{
			// A null Value casts to null, and a Value of any other type throws
			// InvalidCastException.
			get	=>	(CLAIM)this.Fields[pClaim].Value;
			set	=>	this.Fields[pClaim].Value = value;
		}
		public WORKER Worker
		{
			get	=>	(WORKER)this.Fields[pWorker].Value;
			set	=>	this.Fields[pWorker].Value = value;
		}
		public EXPERTISE_COMPLAINT ExpertiseComplaint
		{
			get	=>	(EXPERTISE_COMPLAINT)this.Fields[pExpertiseComplaint].Value;
			set	=>	this.Fields[pExpertiseComplaint].Value = value;
		}

	#endregion

	#region Methods

		/// <summary>
		/// A bare GetInstance() binds to this overload with isNew = true; a null apartment sends
		/// the call to BaseObject.GetInstance.
		/// </summary>
		public static CLAIM_STATUS GetInstance(bool isNew=true, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (CLAIM_STATUS)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (CLAIM_STATUS)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Picked for any argument that is not a bool; GetInstance(null) also binds here because
		/// null cannot convert to bool.
		/// </summary>
		public static CLAIM_STATUS GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (CLAIM_STATUS)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (CLAIM_STATUS)apartment.GetInstance(_Entity, primaryKey);
		}
	#endregion
	}
}
