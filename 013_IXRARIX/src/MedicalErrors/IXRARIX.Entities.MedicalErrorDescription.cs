/*
 * Maps one row of the IES.MEDICAL_ERROR_DESCRIPTION entity onto a persistent object whose values
 * live in a field collection held by the base class. The public properties look up that collection
 * by field name on each access and cast the result; most are read-only text fields, and the
 * medical error link is the only one that can be written. The static Create and CreateFromObject
 * methods obtain instances either without a session or through a given Session. The protected
 * constructors and overrides let the persistence layer build or clone instances of this exact
 * class.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;

namespace MedicalErrors
{
    /// <summary>
    /// Class representing the IES.MEDICAL_ERROR_DESCRIPTION entity.
    /// </summary>
    [Serializable()]
    public class MedicalErrorDescription : PersistentObjectBase
    {
        /// <summary>
        /// Each key wraps one of the field names that the property getters below also pass as
        /// string literals, so renaming a field means changing both places.
        /// </summary>
        private static readonly FieldName medicalErrorDescriptionIdKey = new FieldName("MedicalErrorDescriptionID");
        private static readonly FieldName informationDescrKey = new FieldName("InformationDescr");
        private static readonly FieldName informationArgumentKey = new FieldName("InformationArgument");
        private static readonly FieldName diagnosisDescrKey = new FieldName("DiagnosisDescr");
        private static readonly FieldName diagnosisArgumentKey = new FieldName("DiagnosisArgument");
        private static readonly FieldName healingDescrKey = new FieldName("HealingDescr");
        private static readonly FieldName healingArgumentKey = new FieldName("HealingArgument");
        private static readonly FieldName continuityDescrKey = new FieldName("ContinuityDescr");
        private static readonly FieldName continuityArgumentKey = new FieldName("ContinuityArgument");
        private static readonly FieldName conclusionKey = new FieldName("Conclusion");
        private static readonly FieldName mainErrorsKey = new FieldName("MainErrors");
        private static readonly FieldName medicalErrorKey = new FieldName("MedicalError");

        /// <summary>
        /// Constructor of the MedicalErrorDescription class.
        /// </summary>
        public MedicalErrorDescription() : base("IES.MEDICAL_ERROR_DESCRIPTION")
        {

        }

        /// <summary>
        /// Constructor of the MedicalErrorDescription class.
        /// </summary>
        protected MedicalErrorDescription(string DataName) : base(DataName)
        {

        }

        /// <summary>
        /// Constructor of the MedicalErrorDescription class.
        /// </summary>
        protected MedicalErrorDescription(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {

        }

        /// <summary>
        /// Constructor of the MedicalErrorDescription class.
        /// </summary>
        protected MedicalErrorDescription(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        /// <summary>
        /// Overrides the implementation of the CreateFromParts method.
        /// </summary>
        protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, object ap)
        {
            // Hands the definition, session and key straight to the matching protected
            // constructor, so instances built through this hook are MedicalErrorDescription rather
            // than the base type.
            return new MedicalErrorDescription(f, s, ap);
        }

        /// <summary>
        /// Overrides the implementation of the CloneEntity method.
        /// </summary>
        protected override EntityInstance CloneEntity()
        {
            // Builds the new instance from this object's own data name instead of the fixed entity
            // name, so a clone keeps whatever data name the original was created with.
            return new MedicalErrorDescription(EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// The identifier has no setter, so its value can only come from the field collection.
        /// </summary>
        public IdValue MedicalErrorDescriptionId
        {
            get
            {
                // The field is looked up by its string name on every read and then cast; a name
                // that does not match the entity definition, or a field of another type, fails
                // here at run time.
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalErrorDescriptionID");
            }
        }

        /// <summary>
        /// The text properties have only getters, and the strings they look up are the stored field
        /// names, which can differ from the property names, for example "InformationDescr" behind
        /// InformationDescription.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue InformationDescription
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "InformationDescr");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue InformationArgument
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "InformationArgument");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue DiagnosisDescription
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DiagnosisDescr");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue DiagnosisArgument
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DiagnosisArgument");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue HealingDescription
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "HealingDescr");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue HealingArgument
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "HealingArgument");
            }
        }

        /// <summary>
        /// Continuity, conclusion and main errors follow the same pattern: one read-only text field
        /// each, fetched by name from the field collection.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue ContinuityDescription
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ContinuityDescr");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue ContinuityArgument
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ContinuityArgument");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue Conclusion
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Conclusion");
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue MainErrors
        {
            get
            {
                return (__ne48c0643124cfecc19c98cff.TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MainErrors");
            }
        }

        /// <summary>
        /// Unlike the text properties, this link converts the stored field to a
        /// Medical.MedicalError value on read and writes through ValueWriter on set, instead of
        /// returning the field object.
        /// </summary>
        public Medical.MedicalError MedicalError
        {
            get
            {
                return (Medical.MedicalError)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalError"));
            }
            set
            {
                // The setter looks up the same "MedicalError" field as the getter, so a value
                // written here is what the next read converts back.
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalError"), value);
            }
        }


        /// <summary>
        /// Method to fetch a single instance of MedicalErrorDescription.
        /// </summary>
        public static MedicalErrorDescription Create(bool create = true, Session apartment = null)
        {
            // Without a session the instance comes from EntityFactory; with one it comes from
            // EntityLoader bound to that session, and the create flag is passed through unchanged
            // in both cases.
            if (apartment == null)
                return (MedicalErrorDescription)EntityFactory.Fetch("IES.MEDICAL_ERROR_DESCRIPTION", create);
            else
                return (MedicalErrorDescription)EntityLoader.Fetch(apartment, "IES.MEDICAL_ERROR_DESCRIPTION", create);
        }

        /// <summary>
        /// Method to fetch an instance of MedicalErrorDescription by PK.
        /// </summary>
        public static MedicalErrorDescription CreateFromObject(object pkValue, Session apartment = null)
        {
            // Loading by primary key takes the same two paths: EntityCreator when no session is
            // given, EntityFinder scoped to the given session otherwise, with pkValue passed as is
            // to either.
            if (apartment == null)
                return (MedicalErrorDescription)EntityCreator.Fetch("IES.MEDICAL_ERROR_DESCRIPTION", pkValue);
            else
                return (MedicalErrorDescription)EntityFinder.Fetch(apartment, "IES.MEDICAL_ERROR_DESCRIPTION", pkValue);
        }
    }
}
