/*
 * Defines a serializable data object for a medical expertise description. Its values are kept in
 * the inherited Fields collection, keyed by the name constants. Typed properties cast each entry
 * to its field class, and two pointer properties read and write the referenced request item and
 * expert through the entry's Value. Callers get instances through the static GetInstance
 * overloads, which go either to the inherited lookup by entity name or to a given Apartment. The
 * protected KernelGetObject overrides let the base build objects of this exact type. The
 * StepString paths feed GetRequiredAttributes, which adds all eighteen text attributes for field
 * copying. They also feed InternalValidate, which drops the two pointer errors when validating
 * under the TemplateDescription context.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;
using GEst;
using System.Reflection;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	#region MEDICAL_DESCRIPTION

    /// <summary>
    /// Marked serializable; the protected SerializationInfo constructor below is the matching path
    /// that rebuilds an instance from serialized data.
    /// </summary>
    [Serializable()]
    public class MEDICAL_DESCRIPTION : IESDataObject
    {
        #region Constructors

        /// <summary>
        /// Passes _Entity as the data name, so a plain `new MEDICAL_DESCRIPTION()` is bound to the
        /// "IES.MEDICAL_DESCRIPTION" description without further setup.
        /// </summary>
        public MEDICAL_DESCRIPTION() : base(_Entity)
		{
		} 
		/// <summary>
		/// Accepts any data name; KernelGetObject() uses it to create a new object under the same
		/// DataName as the current one.
		/// </summary>
		protected MEDICAL_DESCRIPTION(string DataName) : base(DataName)
		{
		} 
		/// <summary>
		/// Binds a new object to a given description, apartment and primary key value; only the
		/// KernelGetObject override below calls it.
		/// </summary>
		protected MEDICAL_DESCRIPTION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

        /// <summary>
        /// Hands the serialized state to the base constructor, so a derived instance can be
        /// restored through its own type.
        /// </summary>
        protected MEDICAL_DESCRIPTION(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
                
        /// <summary>
        /// Factory hook overridden from the base: it returns this concrete class, so objects
        /// created for a description and key still expose the typed properties and pointers below.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_DESCRIPTION(od, apartment, pkValue);
        }

        /// <summary>
        /// Reuses this.DataName rather than _Entity, so an object created under a different data
        /// name produces new objects under that same name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_DESCRIPTION(this.DataName);
        }

        #endregion

        #region Attribute's const
        ///<summary>
        /// Имеет тип данных guid
        ///</summary>
        public const string aMedicalDescriptionID = "MedicalDescriptionID";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aInformationDescr = "InformationDescr";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aInformationArgument = "InformationArgument";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aDiagnosisDescr = "DiagnosisDescr";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aDiagnosisArgument = "DiagnosisArgument";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aHealingDescr = "HealingDescr";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aHealingArgument = "HealingArgument";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aContinuityDescr = "ContinuityDescr";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aContinuityArgument = "ContinuityArgument";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aConclusion = "Conclusion";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aMainErrors = "MainErrors";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aInformationRecommend = "InformationRecommend";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aDiagnosisRecommend = "DiagnosisRecommend";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aHealingRecommend = "HealingRecommend";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aContinuityRecommend = "ContinuityRecommend";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aConclusionRecommend = "ConclusionRecommend";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aMEEDescription = "MEEDescription";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aEKMPDescription = "EKMPDescription";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aMEKDescription = "MEKDescription";

		#endregion
		#region Pointer's const
		///<summary>
		/// Ссылка на объект MEDICAL_REQUEST_ITEM
		///</summary>
		public const string pMedicalRequestItem = "MedicalRequestItem";

		///<summary>
		/// Ссылка на объект MEDICAL_REQUEST_EXPERT
		///</summary>
		public const string pMedicalRequestExpert = "MedicalRequestExpert";
		#endregion
        #region Entity's const
        ///<summary>
        ///Объект представляющий Описание нарушений медицинской экспертизы
        ///</summary>
        public const string ObjectDescription = "Описание нарушений медицинской экспертизы";

        /// <summary>
        /// Entity name used by the public constructor and by both GetInstance overloads; the Fields
        /// lookups below only work if this description defines attributes with the constant names
        /// above.
        /// </summary>
        public const string _Entity = "IES.MEDICAL_DESCRIPTION";
        #endregion 

        /// <summary>
        /// Each accessor indexes Fields by its constant and casts the entry, so callers receive the
        /// field object rather than a raw value. An entry whose class differs from the cast throws
        /// InvalidCastException at the point of access.
        /// </summary>
        public GuidField MedicalDescriptionID { get { return (GuidField)this.Fields[MEDICAL_DESCRIPTION.aMedicalDescriptionID]; } }
        public StringField InformationDescr { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aInformationDescr]; } }
        public StringField InformationArgument { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aInformationArgument]; } }
        public StringField DiagnosisDescr { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aDiagnosisDescr]; } }
        public StringField DiagnosisArgument { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aDiagnosisArgument]; } }
        public StringField HealingDescr { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aHealingDescr]; } }
        public StringField HealingArgument { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aHealingArgument]; } }
        public StringField ContinuityDescr { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aContinuityDescr]; } }
        public StringField ContinuityArgument { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aContinuityArgument]; } }
        public StringField Conclusion { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aConclusion]; } }
        public StringField MainErrors { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aMainErrors]; } }
        public StringField InformationRecommend { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aInformationRecommend]; } }
        public StringField DiagnosisRecommend { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aDiagnosisRecommend]; } }
        public StringField HealingRecommend { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aHealingRecommend]; } }
        public StringField ContinuityRecommend { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aContinuityRecommend]; } }
        public StringField ConclusionRecommend { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aConclusionRecommend]; } }
        public StringField MEEDescription { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aMEEDescription]; } }
        public StringField EKMPDescription { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aEKMPDescription]; } }
        public StringField MEKDescription { get { return (StringField)this.Fields[MEDICAL_DESCRIPTION.aMEKDescription]; } }

        #region Pointers

        /// <summary>
        /// The getter casts the pointer field's Value, so an unset pointer holding null comes back
        /// as null rather than throwing. The setter writes the given object into that same Value.
        /// </summary>
        public MEDICAL_REQUEST_ITEM MedicalRequestItem
        {
            get { return (MEDICAL_REQUEST_ITEM)this.Fields[pMedicalRequestItem].Value; }
            set { this.Fields[pMedicalRequestItem].Value = value; }
        }

        /// <summary>
        /// Same Value-based read and write as MedicalRequestItem, typed for the expert reference
        /// that InternalValidate may exempt from errors.
        /// </summary>
        public MEDICAL_REQUEST_EXPERT MedicalRequestExpert
        {
            get { return (MEDICAL_REQUEST_EXPERT)this.Fields[pMedicalRequestExpert].Value; }
            set { this.Fields[pMedicalRequestExpert].Value = value; }
        }
        #endregion

        /// <summary>
        /// Without an apartment, the inherited static GetInstance is called by entity name. With
        /// one, the apartment creates the object, so it belongs to that apartment. isNew is passed
        /// through unchanged, and `new` hides the base signature so callers get the typed result.
        /// </summary>
        public static new MEDICAL_DESCRIPTION GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_DESCRIPTION)GetInstance(_Entity, isNew);
            else
                return (MEDICAL_DESCRIPTION)apartment.GetInstance(_Entity, isNew);

        }

        /// <summary>
        /// Loads by primary key using the same routing as the isNew overload: the inherited lookup
        /// when apartment is null, otherwise the apartment's own GetInstance.
        /// </summary>
        public static new MEDICAL_DESCRIPTION GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_DESCRIPTION)GetInstance(_Entity, primaryKey);
            else
                return (MEDICAL_DESCRIPTION)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Static path steps, one per attribute and pointer, built once per type. Their strings
        /// repeat the a/p constants, so renaming an attribute means changing both places.
        /// </summary>
        public static readonly StepString siaMedicalDescriptionID = new StepString("MedicalDescriptionID");
        public static readonly StepString siaInformationDescr = new StepString("InformationDescr");
        public static readonly StepString siaInformationArgument = new StepString("InformationArgument");
        public static readonly StepString siaDiagnosisDescr = new StepString("DiagnosisDescr");
        public static readonly StepString siaDiagnosisArgument = new StepString("DiagnosisArgument");
        public static readonly StepString siaHealingDescr = new StepString("HealingDescr");
        public static readonly StepString siaHealingArgument = new StepString("HealingArgument");
        public static readonly StepString siaContinuityDescr = new StepString("ContinuityDescr");
        public static readonly StepString siaContinuityArgument = new StepString("ContinuityArgument");
        public static readonly StepString siaConclusion = new StepString("Conclusion");
        public static readonly StepString siaMainErrors = new StepString("MainErrors");
        public static readonly StepString siaInformationRecommend = new StepString("InformationRecommend");
        public static readonly StepString siaDiagnosisRecommend = new StepString("DiagnosisRecommend");
        public static readonly StepString siaHealingRecommend = new StepString("HealingRecommend");
        public static readonly StepString siaContinuityRecommend = new StepString("ContinuityRecommend");
        public static readonly StepString siaConclusionRecommend = new StepString("ConclusionRecommend");
        public static readonly StepString siaMEEDescription = new StepString("MEEDescription");
        public static readonly StepString siaEKMPDescription = new StepString("EKMPDescription");
        public static readonly StepString siaMEKDescription = new StepString("MEKDescription");
        public static readonly StepString sipMedicalRequestItem = new StepString("MedicalRequestItem");
        public static readonly StepString sipMedicalRequestExpert = new StepString("MedicalRequestExpert");

        /// <summary>
        /// Starts from the base's required paths and only adds to them; contexts other than
        /// CopyFieldsContext get exactly what the base returns.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            var paths = base.GetRequiredAttributes(context);
            // A copy needs all eighteen text attributes loaded, so each sia step except the ID is
            // added. The ID and both pointers are not listed here, so they are in a copy only if
            // the base paths include them.
            if (context is CopyFieldsContext)
            {
                paths.AddRange(new Step[]{
                    siaInformationDescr,
                    siaInformationArgument,
                    siaDiagnosisDescr,
                    siaDiagnosisArgument,
                    siaHealingDescr,
                    siaHealingArgument,
                    siaContinuityDescr,
                    siaContinuityArgument,
                    siaConclusion,
                    siaMainErrors, 
                    siaInformationRecommend,
                    siaDiagnosisRecommend,
                    siaHealingRecommend,
                    siaContinuityRecommend,
                    siaConclusionRecommend, 
                    siaMEKDescription,
                    siaMEEDescription,
                    siaEKMPDescription});
            }
            // Returns the base collection extended in place, not a new collection.
            return paths;
        }

        /// <summary>
        /// Runs the base validation first, then adjusts only the errors it produced.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            var errs = base.InternalValidate(context);

            // The TemplateDescription constant at the end of the class marks validation of a
            // template. Templates are exempt from the two pointer checks below, while every other
            // error from the base stays in place.
            if (context.Context == TemplateDescription)
            {
                // Only clears when an error exists for the expert pointer; assigning null through
                // the same indexer drops that entry.
                if (errs[this, sipMedicalRequestExpert] != null)
                {
                    errs[this, sipMedicalRequestExpert] = null;
                }

                // Same exemption for the request item pointer, so a template can pass validation
                // while linked to neither object.
                if (errs[this, sipMedicalRequestItem] != null)
                {
                    errs[this, sipMedicalRequestItem] = null;
                }
            }

            // Returns the same collection the base produced, with at most the two pointer errors
            // removed.
            return errs;
        }

		/// <summary>
		/// Context value compared in InternalValidate; code validating a template must pass exactly
		/// this string to get the pointer exemptions.
		/// </summary>
		public const string TemplateDescription = "TemplateDescription";        
    }
	#endregion

}
