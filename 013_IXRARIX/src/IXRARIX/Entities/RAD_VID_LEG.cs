/*
 * Defines an entity with an integer code, a Guid field and a choice field named VIDLEG. All three
 * are read through properties that cast the Fields entry under a constant name. GetInstance
 * creates or loads instances through an apartment, or through BaseObject when none is given. The
 * nested _VIDLEG class holds four named integer constants. No DefineCommands override appears
 * here.
 */
using GEst;
using GEst.Common;
using GEst.Common.Fields;

using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class RAD_VID_LEG : IESDataObject
    {
        /// <summary>
        /// Passes "IES.RAD_VID_LEG" to IESDataObject.
        /// </summary>
        public RAD_VID_LEG()
            : base(_Entity)
        {
        }

        protected RAD_VID_LEG(string DataName)
            : base(DataName)
        {
        }

        protected RAD_VID_LEG(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected RAD_VID_LEG(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Builds this same class from the description, apartment and key supplied by the
            // caller.
            return new RAD_VID_LEG(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new RAD_VID_LEG(DataName);
        }

        public GEst.Common.Fields.IntField COD_VIDLEG
        {
            get
            {
                // Returns the IntField object rather than its value. The cast throws
                // InvalidCastException if the stored field has another type.
                return (GEst.Common.Fields.IntField)Fields[aCOD_VIDLEG];
            }
        }

        public GEst.Common.Fields.GuidField VIDLEGID
        {
            get
            {
                return (GEst.Common.Fields.GuidField)Fields[aVIDLEGID];
            }
        }

        public GEst.Common.Fields.ChoiceField VIDLEG
        {
            get
            {
                // Returns the ChoiceField itself; the cast throws InvalidCastException if the
                // field under chVIDLEG is of another kind.
                return (GEst.Common.Fields.ChoiceField)Fields[chVIDLEG];
            }
        }

        public static RAD_VID_LEG GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // A call with no arguments or with a bool lands here, and isNew defaults to true.
            if (apartment == null) return (RAD_VID_LEG)BaseObject.GetInstance(_Entity, isNew);
            return (RAD_VID_LEG)apartment.GetInstance(_Entity, isNew);
        }

        public static RAD_VID_LEG GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (RAD_VID_LEG)BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_VID_LEG)apartment.GetInstance(_Entity, primaryKey);
        }

        public const string aCOD_VIDLEG = "COD_VIDLEG";
        public const string aVIDLEGID = "VIDLEGID";
        /// <summary>
        /// The ch prefix marks the choice field, while a marks plain attribute fields.
        /// </summary>
        public const string chVIDLEG = "VIDLEG";

        public const string ObjectDescription = "Вид судебного процесса";
        public const string _Entity = "IES.RAD_VID_LEG";
    }

    public partial class RAD_VID_LEG : IESDataObject
    {
        public static readonly GEst.Expression.StepString siaCOD_VIDLEG = new GEst.Expression.StepString("COD_VIDLEG");
        public static readonly GEst.Expression.StepString siaVIDLEGID = new GEst.Expression.StepString("VIDLEGID");
        public static readonly GEst.Expression.StepString sichVIDLEG = new GEst.Expression.StepString("VIDLEG");

        /// <summary>
        /// Holds the values 1 to 4 under names that carry no further meaning in this code.
        /// </summary>
        public static class _VIDLEG
        {
            /// <summary>
            /// Each constant's name matches its value, for example _4 equals 4.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }
    }
}
