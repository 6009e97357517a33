/*
 * Defines MEDICAL_EXPERTISE_ERROR, an IESDataObject that ties an EXPERTISE_ERROR to a
 * MEDICAL_EXPERTISE_ITEM, a SCHET_SLUCH and a MEDICAL_EXPERTISE, with its own Descr text and
 * IsTaking flag. Typed accessors read the framework's Fields by the name constants. GetInstance
 * obtains objects from an apartment or from the global factory, and Initialize starts IsTaking as
 * false.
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
	/// Class implements a CRUD strategy for object [Деффект, обнаруженный при проведении отбора]
	/// </summary>
	[Serializable()]
	public class MEDICAL_EXPERTISE_ERROR : IESDataObject
	{
		/// <summary>
		/// Binds the public instance to _Entity. The protected constructors serve KernelGetObject
		/// and deserialization.
		/// </summary>
		public MEDICAL_EXPERTISE_ERROR() : base(_Entity)
		{
		}

		protected MEDICAL_EXPERTISE_ERROR(string DataName) : base(DataName)
		{
		}

		protected MEDICAL_EXPERTISE_ERROR(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected MEDICAL_EXPERTISE_ERROR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Overrideable method for internal object cloning
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Keeps objects recreated by the base machinery as MEDICAL_EXPERTISE_ERROR.
			return new MEDICAL_EXPERTISE_ERROR(od, apartment, pkValue);
		}

		/// <summary>
		/// Overrideable method for internal object cloning
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new MEDICAL_EXPERTISE_ERROR(DataName);
		}

		/// <summary>
		/// Field accessors cast the stored field; a type mismatch throws InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.GuidField MedicalExpertiseErrorID { get { return (GEst.Common.Fields.GuidField)Fields[aMedicalExpertiseErrorID]; } }
		public GEst.Common.Fields.StringField Descr { get { return (GEst.Common.Fields.StringField)Fields[aDescr]; } }
		public GEst.Common.Fields.BoolField IsTaking { get { return (GEst.Common.Fields.BoolField)Fields[aIsTaking]; } }

		/// <summary>
		/// Reference accessors go through the field's Value. Assigning sets the link, and reading
		/// returns the related object cast to its entity type.
		/// </summary>
		public MEDICAL_EXPERTISE_ITEM MedicalExpertiseItem { get { return (MEDICAL_EXPERTISE_ITEM)Fields[pMedicalExpertiseItem].Value; } set { Fields[pMedicalExpertiseItem].Value = value; } }
		public EXPERTISE_ERROR ExpertiseError { get { return (EXPERTISE_ERROR)Fields[pExpertiseError].Value; } set { Fields[pExpertiseError].Value = value; } }
		public SCHET_SLUCH SchetSluch { get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; } set { Fields[pSchetSluch].Value = value; } }
		public MEDICAL_EXPERTISE MedicalExpertise { get { return (MEDICAL_EXPERTISE)Fields[pMedicalExpertise].Value; } set { Fields[pMedicalExpertise].Value = value; } }

		/// <summary>
		/// With no apartment, the global BaseObject.GetInstance is used. A call with no arguments
		/// binds here and asks for a new object.
		/// </summary>
		public static MEDICAL_EXPERTISE_ERROR GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (MEDICAL_EXPERTISE_ERROR)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			return (MEDICAL_EXPERTISE_ERROR)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by key; bool arguments bind to the overload above instead.
		/// </summary>
		public static MEDICAL_EXPERTISE_ERROR GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (MEDICAL_EXPERTISE_ERROR)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			return (MEDICAL_EXPERTISE_ERROR)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Path steps for each name constant; the new modifier hides same-named members of the
		/// base.
		/// </summary>
		public static readonly new GEst.Expression.StepString siaMedicalExpertiseErrorID = new GEst.Expression.StepString(aMedicalExpertiseErrorID);
		public static readonly new GEst.Expression.StepString siaDescr = new GEst.Expression.StepString(aDescr);
		public static readonly new GEst.Expression.StepString siaIsTaking = new GEst.Expression.StepString(aIsTaking);
		public static readonly new GEst.Expression.StepString sipMedicalExpertiseItem = new GEst.Expression.StepString(pMedicalExpertiseItem);
		public static readonly new GEst.Expression.StepString sipExpertiseError = new GEst.Expression.StepString(pExpertiseError);
		public static readonly new GEst.Expression.StepString sipSchetSluch = new GEst.Expression.StepString(pSchetSluch);
		public static readonly new GEst.Expression.StepString sipMedicalExpertise = new GEst.Expression.StepString(pMedicalExpertise);

		#region Attributes Description

		/// <summary>
		/// Names used as Fields keys: a for scalar fields, p for object references.
		/// </summary>
		public const string aMedicalExpertiseErrorID = "MedicalExpertiseErrorID";
		public const string aDescr = "Descr";
		public const string aIsTaking = "IsTaking";
		public const string pMedicalExpertiseItem = "MedicalExpertiseItem";
		public const string pExpertiseError = "ExpertiseError";
		public const string pSchetSluch = "SchetSluch";
		public const string pMedicalExpertise = "MedicalExpertise";

        #endregion

		public const string ObjectDescription = "Деффект, обнаруженный при проведении отбора";
		/// <summary>
		/// The key passed to the base constructor and to both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.MEDICAL_EXPERTISE_ERROR";

		protected override void Initialize()
		{
			// Base initialization runs first, so setting IsTaking to false afterwards overrides
			// any base default for it.
			base.Initialize();
			IsTaking.Value = false;
		}
    }
}
