/*
 * Defines a DOCUMENT_MAIN subclass with one reference field, SmoAct, which holds a SMO_ACT. It
 * inherits the fields and child list of DOCUMENT_MAIN. GetInstance creates or loads instances
 * through an apartment, or through BaseObject when none is given. With no DefineCommands override,
 * this class takes DOCUMENT_MAIN's version, which removes the new and delete commands.
 */
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class SMO_ACT_DOCUMENT : DOCUMENT_MAIN
    {
        /// <summary>
        /// Here _Entity is this class's constant, so DOCUMENT_MAIN receives "IES.SMO_ACT_DOCUMENT".
        /// </summary>
        public SMO_ACT_DOCUMENT()
            : base(_Entity)
        {
        }

        protected SMO_ACT_DOCUMENT(string DataName)
            : base(DataName)
        {
        }

        protected SMO_ACT_DOCUMENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected SMO_ACT_DOCUMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Overrides DOCUMENT_MAIN's hook so that the objects built here are SMO_ACT_DOCUMENT.
            return new SMO_ACT_DOCUMENT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new SMO_ACT_DOCUMENT(DataName);
        }

        public SMO_ACT SmoAct
        {
            get
            {
                // A null Value yields null; a Value that is not a SMO_ACT throws
                // InvalidCastException.
                return (SMO_ACT)Fields[pSmoAct].Value;
            }

            set
            {
                Fields[pSmoAct].Value = value;
            }
        }

        public static SMO_ACT_DOCUMENT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With a null apartment the lookup goes through BaseObject; otherwise the given
            // apartment resolves the instance.
            if (apartment == null) return (SMO_ACT_DOCUMENT)BaseObject.GetInstance(_Entity, isNew);
            return (SMO_ACT_DOCUMENT)apartment.GetInstance(_Entity, isNew);
        }

        public static SMO_ACT_DOCUMENT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (SMO_ACT_DOCUMENT)BaseObject.GetInstance(_Entity, primaryKey);
            return (SMO_ACT_DOCUMENT)apartment.GetInstance(_Entity, primaryKey);
        }

        public const string pSmoAct = "SmoAct";

        public const string ObjectDescription = "Документ акта от СМО";
        public const string _Entity = "IES.SMO_ACT_DOCUMENT";
    }

    public partial class SMO_ACT_DOCUMENT : DOCUMENT_MAIN
    {
        /// <summary>
        /// Wraps the same text as pSmoAct, so a rename must update both.
        /// </summary>
        public static readonly GEst.Expression.StepString sipSmoAct = new GEst.Expression.StepString("SmoAct");
    }
}
