/*
 * Links an expertise complaint to one SCHET_SLUCH_ACCOMPLISHED record, and adds only its own Guid
 * identifier. EXPERTISE_COMPLAINT gathers these links in its ExpertiseComplaintSluchs child list,
 * so one complaint can refer to several such records through separate rows. Both ends are
 * reference properties that cast the stored field Value. Instances come from GetInstance, scoped
 * to an Apartment when one is supplied.
 */
using System;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Expression;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	[Serializable]
	public class EXPERTISE_COMPLAINT_SLUCH : IESDataObject
	{
	#region Constants
		/// <summary>
		/// Fields keys: the identifier plus the two reference ends of the link.
		/// </summary>
		public const string aExpertiseComplaintSluchID		= "ExpertiseComplaintSluchID";
		public const string pExpertiseComplaint				= "ExpertiseComplaint";
		public const string pSchetSluchAccomplished			= "SchetSluchAccomplished";
		public const string ObjectDescription				= "Отобранный случай";
		public const string _Entity							= "IES.EXPERTISE_COMPLAINT_SLUCH";

		// Поля объекта
		public readonly static StepString siaExpertiseComplaintSluchID			= new StepString(aExpertiseComplaintSluchID);
		public readonly static StepString sipExpertiseComplaint					= new StepString(pExpertiseComplaint);
		public readonly static StepString sipSchetSluchAccomplished				= new StepString(pSchetSluchAccomplished);
	#endregion

	#region Constructors
		public EXPERTISE_COMPLAINT_SLUCH(): base(_Entity)
		{
		}
		
		protected EXPERTISE_COMPLAINT_SLUCH(string DataName): base(DataName)
		{
		}

		protected EXPERTISE_COMPLAINT_SLUCH(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		protected EXPERTISE_COMPLAINT_SLUCH(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}
		/// <summary>
		/// Builds EXPERTISE_COMPLAINT_SLUCH rather than the base type, so casts to this class hold
		/// for objects made through this override.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new EXPERTISE_COMPLAINT_SLUCH(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new EXPERTISE_COMPLAINT_SLUCH(DataName);
		}
	#endregion

	#region Properties
		/// <summary>
		/// Returns the GuidField itself, not its value.
		/// </summary>
		public GuidField ExpertiseComplaintSluchID	=>	(GuidField)this.Fields[aExpertiseComplaintSluchID];
		/// <summary>
		/// Reverse side of the complaint's ExpertiseComplaintSluchs list; a null Value reads back
		/// as null.
		/// </summary>
		public EXPERTISE_COMPLAINT ExpertiseComplaint
		{
			get	=>	(EXPERTISE_COMPLAINT)this.Fields[pExpertiseComplaint].Value;
			set	=>	this.Fields[pExpertiseComplaint].Value = value;
		}
		/// <summary>
		/// The getter throws InvalidCastException if the stored Value is not a
		/// SCHET_SLUCH_ACCOMPLISHED.
		/// </summary>
		public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
		{
			get	=>	(SCHET_SLUCH_ACCOMPLISHED)this.Fields[pSchetSluchAccomplished].Value;
			set	=>	this.Fields[pSchetSluchAccomplished].Value = value;
		}

	#endregion

	#region Methods

		/// <summary>
		/// GetInstance() uses isNew = true; a non-null apartment is asked instead of BaseObject.
		/// </summary>
		public static EXPERTISE_COMPLAINT_SLUCH GetInstance(bool isNew=true, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (EXPERTISE_COMPLAINT_SLUCH)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (EXPERTISE_COMPLAINT_SLUCH)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Any key that is not a bool binds here, including a literal null.
		/// </summary>
		public static EXPERTISE_COMPLAINT_SLUCH GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (EXPERTISE_COMPLAINT_SLUCH)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (EXPERTISE_COMPLAINT_SLUCH)apartment.GetInstance(_Entity, primaryKey);
		}
	#endregion
	}
}
