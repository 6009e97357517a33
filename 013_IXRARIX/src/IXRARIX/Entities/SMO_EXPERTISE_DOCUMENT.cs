/*
 * Defines a DOCUMENT_MAIN subclass with one reference field, SmoExpertiseAct, which holds a
 * SMO_EXPERTISE_ACT. It inherits the fields and child list of DOCUMENT_MAIN. GetInstance creates
 * or loads instances through an apartment, or through BaseObject when none is given. With no
 * DefineCommands override, this class takes DOCUMENT_MAIN's version, which removes the new and
 * delete commands.
 */
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class SMO_EXPERTISE_DOCUMENT : DOCUMENT_MAIN
    {
        /// <summary>
        /// Here _Entity is this class's constant, so DOCUMENT_MAIN receives
        /// "IES.SMO_EXPERTISE_DOCUMENT".
        /// </summary>
        public SMO_EXPERTISE_DOCUMENT()
            : base(_Entity)
        {
        }

        protected SMO_EXPERTISE_DOCUMENT(string DataName)
            : base(DataName)
        {
        }

        protected SMO_EXPERTISE_DOCUMENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected SMO_EXPERTISE_DOCUMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Overrides DOCUMENT_MAIN's hook so that the objects built here are
            // SMO_EXPERTISE_DOCUMENT.
            return new SMO_EXPERTISE_DOCUMENT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new SMO_EXPERTISE_DOCUMENT(DataName);
        }

        public SMO_EXPERTISE_ACT SmoExpertiseAct
        {
            get
            {
                // A null Value yields null; a Value that is not a SMO_EXPERTISE_ACT throws
                // InvalidCastException.
                return (SMO_EXPERTISE_ACT)Fields[pSmoExpertiseAct].Value;
            }

            set
            {
                Fields[pSmoExpertiseAct].Value = value;
            }
        }

        public static SMO_EXPERTISE_DOCUMENT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // A call with no arguments or with a bool lands here, and isNew defaults to true.
            if (apartment == null) return (SMO_EXPERTISE_DOCUMENT)BaseObject.GetInstance(_Entity, isNew);
            return (SMO_EXPERTISE_DOCUMENT)apartment.GetInstance(_Entity, isNew);
        }

        public static SMO_EXPERTISE_DOCUMENT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // A key typed as object lands here, even a boxed bool, because overload choice uses
            // the static type.
            if (apartment == null) return (SMO_EXPERTISE_DOCUMENT)BaseObject.GetInstance(_Entity, primaryKey);
            return (SMO_EXPERTISE_DOCUMENT)apartment.GetInstance(_Entity, primaryKey);
        }

        public const string pSmoExpertiseAct = "SmoExpertiseAct";

        public const string ObjectDescription = "Документ акта экспертизы от СМО";
        public const string _Entity = "IES.SMO_EXPERTISE_DOCUMENT";
    }

    public partial class SMO_EXPERTISE_DOCUMENT : DOCUMENT_MAIN
    {
        /// <summary>
        /// Wraps the same text as pSmoExpertiseAct, so a rename must update both.
        /// </summary>
        public static readonly GEst.Expression.StepString sipSmoExpertiseAct = new GEst.Expression.StepString("SmoExpertiseAct");
    }
}
