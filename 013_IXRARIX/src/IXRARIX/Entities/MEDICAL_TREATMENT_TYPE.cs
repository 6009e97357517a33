/*
 * Wraps a medical treatment type record with accessors that cast the field stored under each key:
 * an integer ID, a code, a name, a ChoiceField type and a ChildList under ReestrTypeCriterias.
 * GetInstance creates or loads objects through an Apartment when one is given and through
 * BaseObject otherwise. The KernelGetObject overrides let the base build objects of this class.
 */
using System;
using System.Runtime.Serialization;

using RaldaVia.Common;
using RaldaVia.Entities;

using ZENDATRA.Entities;

using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Вид медицинской помощи
    /// </summary>
    [Serializable]
    public class MEDICAL_TREATMENT_TYPE : IESDataObject
    {
        /// <summary>
        /// Keys for the Fields lookups and for the StepString forms below. The a, ch and c prefixes
        /// mark scalar, choice and child-list fields.
        /// </summary>
        public const string aMedicalTreatmentTypeID = "MedicalTreatmentTypeID";
        public const string aCode = "Code";
        public const string aName = "Name";
        public const string chType = "Type";
        public const string cReestrTypeCriterias = "ReestrTypeCriterias";
        public const string ObjectDescription = "Вид медицинской помощи";
        public const string _Entity = "IES.MEDICAL_TREATMENT_TYPE";

        /// <summary>
        /// The public constructor uses _Entity; the protected ones serve KernelGetObject and
        /// deserialization.
        /// </summary>
        public MEDICAL_TREATMENT_TYPE() : base(_Entity)
        {
        }

        protected MEDICAL_TREATMENT_TYPE(string DataName) : base(DataName)
        {
        }

        protected MEDICAL_TREATMENT_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected MEDICAL_TREATMENT_TYPE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory hooks return this class, keeping either the current DataName or the description,
        /// apartment and key they are given.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_TREATMENT_TYPE(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_TREATMENT_TYPE(DataName);
        }

        public IntField MedicalTreatmentTypeID
        {
            get { return (IntField)Fields[aMedicalTreatmentTypeID]; }
        }

        public StringField Code
        {
            get { return (StringField)Fields[aCode]; }
        }

        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }

        /// <summary>
        /// Returns the ChoiceField itself; the nested _Type class holds the integer constants under
        /// the same name.
        /// </summary>
        public ChoiceField Type
        {
            get { return (ChoiceField)Fields[chType]; }
        }

        /// <summary>
        /// Returns the ChildList field stored under the cReestrTypeCriterias key.
        /// </summary>
        public ChildList ReestrTypeCriterias
        {
            get { return (ChildList)Fields[cReestrTypeCriterias]; }
        }

        /// <summary>
        /// A null apartment selects the static BaseObject.GetInstance; isNew defaults to true.
        /// </summary>
        public static MEDICAL_TREATMENT_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_TREATMENT_TYPE)BaseObject.GetInstance(_Entity, isNew);
            return (MEDICAL_TREATMENT_TYPE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Primary-key overload with the same apartment rule. A key typed as bool must be passed as
        /// object to reach it.
        /// </summary>
        public static MEDICAL_TREATMENT_TYPE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_TREATMENT_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
            return (MEDICAL_TREATMENT_TYPE)apartment.GetInstance(_Entity, primaryKey);
        }

        public static readonly StepString siaMedicalTreatmentTypeID = new StepString(aMedicalTreatmentTypeID);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString sichType = new StepString(chType);
        public static readonly StepString sicReestrTypeCriterias = new StepString(cReestrTypeCriterias);

        /// <summary>
        /// Two integer constants, 0 and 1, grouped under the Type name.
        /// </summary>
        public static class _Type
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
    }
}
