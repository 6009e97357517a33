/*
 * Describes a stored entity that links a CRITERIA_GROUP to a MEDICAL_TREATMENT_TYPE and has only a
 * Guid identifier of its own. Both links are read and written through the base Fields collection,
 * and instances are obtained through GetInstance, either from the given Apartment or from
 * BaseObject.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class REESTR_TYPE_CRITERIA : IESDataObject
	{
		#region Объявление
		public const string aReestrTypeCriteriaID = "ReestrTypeCriteriaID";
		public const string pCriteriaGroup = "CriteriaGroup";
		public const string pMedicalTreatmentType = "MedicalTreatmentType";
		public const string ObjectDescription = "Критерий по типу реестра";
		public const string _Entity = "IES.REESTR_TYPE_CRITERIA";


		#endregion

		#region Конструкторы
		/// <summary>
		/// The public constructor binds the object to _Entity, the same name GetInstance uses.
		/// </summary>
		public REESTR_TYPE_CRITERIA() : base(_Entity) {}
		protected REESTR_TYPE_CRITERIA(String DataName) : base(DataName) {}
		protected REESTR_TYPE_CRITERIA(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) {}
		protected REESTR_TYPE_CRITERIA(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		
		/// <summary>
		/// The factory overrides must return this subclass so copies made by the base class keep
		/// the typed link properties.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REESTR_TYPE_CRITERIA(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new REESTR_TYPE_CRITERIA(DataName);
		}



		#region Поля
		/// <summary>
		/// The identifier is the only scalar field, and everything else about the record lives in
		/// its two links.
		/// </summary>
		public GuidField ReestrTypeCriteriaID { get { return (GuidField)Fields[aReestrTypeCriteriaID]; } }
		#endregion

		#region Свойства связей
		/// <summary>
		/// The related object is stored directly in the field's Value, so an unset link reads as
		/// null.
		/// </summary>
		public CRITERIA_GROUP CriteriaGroup
		{
			get { return (CRITERIA_GROUP)Fields[pCriteriaGroup].Value; }
			set { Fields[pCriteriaGroup].Value = value; }
		}
		public MEDICAL_TREATMENT_TYPE MedicalTreatmentType
		{
			get { return (MEDICAL_TREATMENT_TYPE)Fields[pMedicalTreatmentType].Value; }
			set { Fields[pMedicalTreatmentType].Value = value; }
		}
		#endregion

		#region GetInstance
		/// <summary>
		/// Without an apartment the object comes from BaseObject, and otherwise it is owned by the
		/// given apartment.
		/// </summary>
		public static REESTR_TYPE_CRITERIA GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (REESTR_TYPE_CRITERIA)BaseObject.GetInstance(_Entity, isNew);

			return (REESTR_TYPE_CRITERIA)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// A key typed as bool at compile time binds to the overload above, so pass keys as another
		/// type.
		/// </summary>
		public static REESTR_TYPE_CRITERIA GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (REESTR_TYPE_CRITERIA)BaseObject.GetInstance(_Entity, primaryKey);

			return (REESTR_TYPE_CRITERIA)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion



	    /// <summary>
	    /// Paths built from the name constants, for use in criteria and validation.
	    /// </summary>
	    public static readonly StepString siaReestrTypeCriteriaID = new StepString(aReestrTypeCriteriaID);
	    public static readonly StepString sipCriteriaGroup = new StepString(pCriteriaGroup);
	    public static readonly StepString sipMedicalTreatmentType = new StepString(pMedicalTreatmentType);
	}
}
