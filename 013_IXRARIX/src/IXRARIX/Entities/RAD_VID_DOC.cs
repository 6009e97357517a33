/*
 * Defines an entity with an integer code, a Guid field and a choice field named VIDDOC. All three
 * are read through properties that cast the Fields entry under a constant name. GetInstance
 * creates or loads instances through an apartment, or through BaseObject when none is given. The
 * nested _VIDDOC class holds thirteen named integer constants. No DefineCommands override appears
 * here, so the inherited commands stay in place.
 */
using GEst;
using GEst.Common;
using GEst.Common.Fields;

using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class RAD_VID_DOC : IESDataObject
    {
        /// <summary>
        /// Passes "IES.RAD_VID_DOC" to IESDataObject; a derived class would use the protected
        /// string constructor instead.
        /// </summary>
        public RAD_VID_DOC()
            : base(_Entity)
        {
        }

        protected RAD_VID_DOC(string DataName)
            : base(DataName)
        {
        }

        protected RAD_VID_DOC(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected RAD_VID_DOC(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Builds this same class from the description, apartment and key supplied by the
            // caller.
            return new RAD_VID_DOC(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new RAD_VID_DOC(DataName);
        }

        public GEst.Common.Fields.IntField COD_VIDDOC
        {
            get
            {
                // Returns the IntField object rather than its value. The cast throws
                // InvalidCastException if the stored field has another type.
                return (GEst.Common.Fields.IntField)Fields[aCOD_VIDDOC];
            }
        }

        public GEst.Common.Fields.GuidField VIDDOCID
        {
            get
            {
                return (GEst.Common.Fields.GuidField)Fields[aVIDDOCID];
            }
        }

        public GEst.Common.Fields.ChoiceField VIDDOC
        {
            get
            {
                // Returns the ChoiceField itself; the cast throws InvalidCastException if the
                // field under chVIDDOC is of another kind.
                return (GEst.Common.Fields.ChoiceField)Fields[chVIDDOC];
            }
        }

        public static RAD_VID_DOC GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With a null apartment the lookup goes through BaseObject; otherwise the given
            // apartment resolves the instance.
            if (apartment == null) return (RAD_VID_DOC)BaseObject.GetInstance(_Entity, isNew);
            return (RAD_VID_DOC)apartment.GetInstance(_Entity, isNew);
        }

        public static RAD_VID_DOC GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (RAD_VID_DOC)BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_VID_DOC)apartment.GetInstance(_Entity, primaryKey);
        }

        public const string aCOD_VIDDOC = "COD_VIDDOC";
        public const string aVIDDOCID = "VIDDOCID";
        /// <summary>
        /// The ch prefix marks the choice field, while a marks plain attribute fields.
        /// </summary>
        public const string chVIDDOC = "VIDDOC";

        public const string ObjectDescription = "Вид заявления/иного документа";
        public const string _Entity = "IES.RAD_VID_DOC";
    }

    public partial class RAD_VID_DOC : IESDataObject
    {
        public static readonly GEst.Expression.StepString siaCOD_VIDDOC = new GEst.Expression.StepString("COD_VIDDOC");
        public static readonly GEst.Expression.StepString siaVIDDOCID = new GEst.Expression.StepString("VIDDOCID");
        public static readonly GEst.Expression.StepString sichVIDDOC = new GEst.Expression.StepString("VIDDOC");

        /// <summary>
        /// Holds the values 1 to 13 under names that carry no further meaning in this code. Callers
        /// can use these names in place of bare numbers.
        /// </summary>
        public static class _VIDDOC
        {
            /// <summary>
            /// Each constant's name matches its value, for example _13 equals 13.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
            public const int _7 = 7;
            public const int _8 = 8;
            public const int _9 = 9;
            public const int _10 = 10;
            public const int _11 = 11;
            public const int _12 = 12;
            public const int _13 = 13;
        }
    }
}
