/*
 * Defines MEDICAL_EXPERTISE_CRITERIA, an IESDataObject that links to a MEDICAL_EXPERTISE through
 * its MedicalExpertise reference and holds a CriteriaItemID guid alongside its own
 * MedicalExpertiseCriteriaID. It adds no defaults or validation. Its fields are reached through
 * Fields by the name constants, and instances come from the GetInstance overloads, which use the
 * given apartment or, when none is passed, the global BaseObject factory.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using IXRARIX.Entities;
using IXRARIX.Processes;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Class implements a CRUD strategy for object [Критерии медицинского отбора]
	/// </summary>
	[Serializable()]
	public class MEDICAL_EXPERTISE_CRITERIA : IESDataObject
	{
		/// <summary>
		/// Binds the public instance to _Entity. The protected constructors serve the
		/// KernelGetObject factories and deserialization.
		/// </summary>
		public MEDICAL_EXPERTISE_CRITERIA() : base(_Entity)
		{
		}

		protected MEDICAL_EXPERTISE_CRITERIA(string DataName) : base(DataName)
		{
		}

		protected MEDICAL_EXPERTISE_CRITERIA(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected MEDICAL_EXPERTISE_CRITERIA(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Overrideable method for internal object cloning
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Recreates an object of this concrete type for the base machinery.
			return new MEDICAL_EXPERTISE_CRITERIA(od, apartment, pkValue);
		}

		/// <summary>
		/// Overrideable method for internal object cloning
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new MEDICAL_EXPERTISE_CRITERIA(DataName);
		}

		/// <summary>
		/// Both guids are cast from Fields; a mismatched field type throws InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.GuidField MedicalExpertiseCriteriaID { get { return (GEst.Common.Fields.GuidField)Fields[aMedicalExpertiseCriteriaID]; } }
		public GEst.Common.Fields.GuidField CriteriaItemID { get { return (GEst.Common.Fields.GuidField)Fields[aCriteriaItemID]; } }

		/// <summary>
		/// Reads and writes the linked expertise through the field's Value, cast to
		/// MEDICAL_EXPERTISE.
		/// </summary>
		public MEDICAL_EXPERTISE MedicalExpertise { get { return (MEDICAL_EXPERTISE)Fields[pMedicalExpertise].Value; } set { Fields[pMedicalExpertise].Value = value; } }

		/// <summary>
		/// GetInstance() with no arguments resolves here and asks for a new object; a key value
		/// selects the overload below.
		/// </summary>
		public static MEDICAL_EXPERTISE_CRITERIA GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (MEDICAL_EXPERTISE_CRITERIA)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			return (MEDICAL_EXPERTISE_CRITERIA)apartment.GetInstance(_Entity, isNew);
		}

		public static MEDICAL_EXPERTISE_CRITERIA GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (MEDICAL_EXPERTISE_CRITERIA)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			return (MEDICAL_EXPERTISE_CRITERIA)apartment.GetInstance(_Entity, primaryKey);
		}

		public static readonly new GEst.Expression.StepString siaMedicalExpertiseCriteriaID = new GEst.Expression.StepString(aMedicalExpertiseCriteriaID);
		public static readonly new GEst.Expression.StepString siaCriteriaItemID = new GEst.Expression.StepString(aCriteriaItemID);
		/// <summary>
		/// Path steps built from the name constants; the new modifier hides same-named base
		/// members.
		/// </summary>
		public static readonly new GEst.Expression.StepString sipMedicalExpertise = new GEst.Expression.StepString(pMedicalExpertise);

		#region Attributes Description

		public const string aMedicalExpertiseCriteriaID = "MedicalExpertiseCriteriaID";
		public const string aCriteriaItemID = "CriteriaItemID";
		public const string pMedicalExpertise = "MedicalExpertise";

        #endregion

		public const string ObjectDescription = "Критерии медицинского отбора";
		public const string _Entity = "IES.MEDICAL_EXPERTISE_CRITERIA";
    }
}
