/*
 * Defines an entity of eight typed fields: an integer code, six strings and a Guid. Each field is
 * read through a property that casts the Fields entry stored under a constant name. GetInstance
 * creates or loads instances through an apartment, or through BaseObject when none is given.
 * Unlike the document classes, this class has no DefineCommands override, so it keeps whatever
 * commands IESDataObject defines.
 */
using GEst;
using GEst.Common;
using GEst.Common.Fields;

using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class RAD_SUD : IESDataObject
    {
        /// <summary>
        /// Passes this class's _Entity, "IES.RAD_SUD", to IESDataObject.
        /// </summary>
        public RAD_SUD()
            : base(_Entity)
        {
        }

        /// <summary>
        /// Lets a derived class supply a different entity name.
        /// </summary>
        protected RAD_SUD(string DataName)
            : base(DataName)
        {
        }

        protected RAD_SUD(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected RAD_SUD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Builds this same class from the description, apartment and key supplied by the
            // caller.
            return new RAD_SUD(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new RAD_SUD(DataName);
        }

        public GEst.Common.Fields.IntField COD_SUD
        {
            get
            {
                // Returns the IntField object rather than its value. The cast throws
                // InvalidCastException if the stored field has another type.
                return (GEst.Common.Fields.IntField)Fields[aCOD_SUD];
            }
        }

        public GEst.Common.Fields.StringField NAMSUD
        {
            get
            {
                // Each string property below follows the same pattern, differing only in the
                // constant it reads.
                return (GEst.Common.Fields.StringField)Fields[aNAMSUD];
            }
        }

        public GEst.Common.Fields.StringField ADDRSUD
        {
            get
            {
                return (GEst.Common.Fields.StringField)Fields[aADDRSUD];
            }
        }

        public GEst.Common.Fields.StringField PHONESUD
        {
            get
            {
                return (GEst.Common.Fields.StringField)Fields[aPHONESUD];
            }
        }

        public GEst.Common.Fields.StringField FAXSUD
        {
            get
            {
                return (GEst.Common.Fields.StringField)Fields[aFAXSUD];
            }
        }

        public GEst.Common.Fields.StringField EMAILSUD
        {
            get
            {
                return (GEst.Common.Fields.StringField)Fields[aEMAILSUD];
            }
        }

        public GEst.Common.Fields.StringField SITESUD
        {
            get
            {
                return (GEst.Common.Fields.StringField)Fields[aSITESUD];
            }
        }

        public GEst.Common.Fields.GuidField SUDID
        {
            get
            {
                // Returns the GuidField object stored under aSUDID; reading or setting the value
                // goes through that field.
                return (GEst.Common.Fields.GuidField)Fields[aSUDID];
            }
        }

        public static RAD_SUD GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // A call with no arguments or with a bool lands here, and isNew defaults to true.
            if (apartment == null) return (RAD_SUD)BaseObject.GetInstance(_Entity, isNew);
            return (RAD_SUD)apartment.GetInstance(_Entity, isNew);
        }

        public static RAD_SUD GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // The key is passed on as object. A key of the wrong type for this entity is not
            // checked in this method.
            if (apartment == null) return (RAD_SUD)BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_SUD)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// These names key the Fields indexer, and the properties above depend on them matching.
        /// </summary>
        public const string aCOD_SUD = "COD_SUD";
        public const string aNAMSUD = "NAMSUD";
        public const string aADDRSUD = "ADDRSUD";
        public const string aPHONESUD = "PHONESUD";
        public const string aFAXSUD = "FAXSUD";
        public const string aEMAILSUD = "EMAILSUD";
        public const string aSITESUD = "SITESUD";
        public const string aSUDID = "SUDID";

        /// <summary>
        /// The string ends with a space, so any exact comparison against it must include that
        /// space.
        /// </summary>
        public const string ObjectDescription = "Суд ";
        public const string _Entity = "IES.RAD_SUD";
    }

    public partial class RAD_SUD : IESDataObject
    {
        /// <summary>
        /// The StepString copies repeat the constant texts, and renaming a field means changing
        /// both lists.
        /// </summary>
        public static readonly GEst.Expression.StepString siaCOD_SUD = new GEst.Expression.StepString("COD_SUD");
        public static readonly GEst.Expression.StepString siaNAMSUD = new GEst.Expression.StepString("NAMSUD");
        public static readonly GEst.Expression.StepString siaADDRSUD = new GEst.Expression.StepString("ADDRSUD");
        public static readonly GEst.Expression.StepString siaPHONESUD = new GEst.Expression.StepString("PHONESUD");
        public static readonly GEst.Expression.StepString siaFAXSUD = new GEst.Expression.StepString("FAXSUD");
        public static readonly GEst.Expression.StepString siaEMAILSUD = new GEst.Expression.StepString("EMAILSUD");
        public static readonly GEst.Expression.StepString siaSITESUD = new GEst.Expression.StepString("SITESUD");
        public static readonly GEst.Expression.StepString siaSUDID = new GEst.Expression.StepString("SUDID");
    }
}
