/*
 * Defines a serializable data object holding the text of a medical error's description: eleven
 * fields, a GUID identifier and ten text attributes whose names match the first ten text
 * attributes of MEDICAL_DESCRIPTION. Its one pointer refers back to the MEDICAL_ERROR whose
 * MedicalErrorDescription link refers to this kind of object. Typed properties cast Fields entries
 * by constant name, and the pointer goes through the field's Value. Static GetInstance overloads
 * create or load instances by entity name, through an Apartment when one is given, and the
 * KernelGetObject overrides let the base produce this concrete type. The class overrides no
 * validation, style or required-attribute logic, so those come from the base as they are.
 */
using System;
using System.Runtime.Serialization;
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
	#region MEDICAL_ERROR_DESCRIPTION

    /// <summary>
    /// Serializable; restored through the protected SerializationInfo constructor.
    /// </summary>
    [Serializable()]
    public class MEDICAL_ERROR_DESCRIPTION : IESDataObject
    {
        #region Constructors

        /// <summary>
        /// Binds a plain instance to "IES.MEDICAL_ERROR_DESCRIPTION" via _Entity.
        /// </summary>
        public MEDICAL_ERROR_DESCRIPTION() : base(_Entity)
		{
		} 
		protected MEDICAL_ERROR_DESCRIPTION(string DataName) : base(DataName)
		{
		} 
		/// <summary>
		/// Key-bound constructor used only by the KernelGetObject override that takes a
		/// description, apartment and key.
		/// </summary>
		protected MEDICAL_ERROR_DESCRIPTION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

        protected MEDICAL_ERROR_DESCRIPTION(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
                
        /// <summary>
        /// Factory hook returning this concrete class, so objects the base creates expose the typed
        /// fields and the MedicalError pointer.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_ERROR_DESCRIPTION(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a new object under the current DataName, not under _Entity.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_ERROR_DESCRIPTION(this.DataName);
        }

        #endregion

        #region Attribute's const
        ///<summary>
        /// Имеет тип данных guid
        ///</summary>
        public const string aMedicalErrorDescriptionID = "MedicalErrorDescriptionID";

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

		#endregion
		#region Pointer's const
		///<summary>
		/// Ссылка на объект MEDICAL_ERROR
		///</summary>
		public const string pMedicalError = "MedicalError";
		#endregion
        #region Entity's const
        ///<summary>
        ///Объект представляющий Описание нарушений медицинской экспертизы
        ///</summary>
        public const string ObjectDescription = "Описание нарушений медицинской экспертизы";

        /// <summary>
        /// Entity name used by the public constructor and both GetInstance overloads.
        /// </summary>
        public const string _Entity = "IES.MEDICAL_ERROR_DESCRIPTION";
        #endregion 

        /// <summary>
        /// Accessors return the field objects cast to their classes; a mismatched field class
        /// throws InvalidCastException when the property is read.
        /// </summary>
        public GuidField MedicalErrorDescriptionID { get { return (GuidField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aMedicalErrorDescriptionID]; } }
        public StringField InformationDescr { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aInformationDescr]; } }
        public StringField InformationArgument { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aInformationArgument]; } }
        public StringField DiagnosisDescr { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aDiagnosisDescr]; } }
        public StringField DiagnosisArgument { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aDiagnosisArgument]; } }
        public StringField HealingDescr { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aHealingDescr]; } }
        public StringField HealingArgument { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aHealingArgument]; } }
        public StringField ContinuityDescr { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aContinuityDescr]; } }
        public StringField ContinuityArgument { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aContinuityArgument]; } }
        public StringField Conclusion { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aConclusion]; } }
        public StringField MainErrors { get { return (StringField)this.Fields[MEDICAL_ERROR_DESCRIPTION.aMainErrors]; } }

        #region Pointers

        /// <summary>
        /// Reads the back-reference by casting the field's Value, which gives null when no error is
        /// set. Writing stores the given MEDICAL_ERROR in that Value.
        /// </summary>
        public MEDICAL_ERROR MedicalError
        {
            get { return (MEDICAL_ERROR)this.Fields[pMedicalError].Value; }
            set { this.Fields[pMedicalError].Value = value; }
        }
        #endregion

        /// <summary>
        /// Uses the apartment's GetInstance when given, otherwise the inherited static one by
        /// _Entity, passing isNew through.
        /// </summary>
        public static new MEDICAL_ERROR_DESCRIPTION GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_ERROR_DESCRIPTION)GetInstance(_Entity, isNew);
            else
                return (MEDICAL_ERROR_DESCRIPTION)apartment.GetInstance(_Entity, isNew);

        }

        /// <summary>
        /// Loads by primary key, routed the same way as the isNew overload.
        /// </summary>
        public static new MEDICAL_ERROR_DESCRIPTION GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_ERROR_DESCRIPTION)GetInstance(_Entity, primaryKey);
            else
                return (MEDICAL_ERROR_DESCRIPTION)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Path steps matching each attribute constant by string. This class does not override
        /// GetRequiredAttributes, so they are there for code that builds paths to these attributes.
        /// </summary>
        public static readonly StepString siaMedicalErrorDescriptionID = new StepString("MedicalErrorDescriptionID");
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
        /// <summary>
        /// Step for the MedicalError pointer; its string must stay equal to pMedicalError.
        /// </summary>
        public static readonly StepString sipMedicalError = new StepString("MedicalError");
    }
	#endregion

}
