/*
 * Defines a DOCUMENT_MAIN subclass with two reference fields: Schet, which holds a SCHET, and
 * Users, which holds a USERS. It inherits DocumentMainID, Number, DocumentDate and
 * DocumentAttachments. GetInstance creates or loads instances through an apartment, or through
 * BaseObject when none is given. DefineCommands runs DOCUMENT_MAIN's version and then removes the
 * new and delete commands again.
 */
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class SCHET_DOCUMENT : DOCUMENT_MAIN
    {
        /// <summary>
        /// Here _Entity is this class's constant, so DOCUMENT_MAIN receives "IES.SCHET_DOCUMENT".
        /// </summary>
        public SCHET_DOCUMENT()
            : base(_Entity)
        {
        }

        protected SCHET_DOCUMENT(string DataName)
            : base(DataName)
        {
        }

        protected SCHET_DOCUMENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected SCHET_DOCUMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Overrides DOCUMENT_MAIN's hook so that the objects built here are SCHET_DOCUMENT.
            return new SCHET_DOCUMENT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new SCHET_DOCUMENT(DataName);
        }

        public SCHET Schet
        {
            get
            {
                // A null Value yields null; a Value that is not a SCHET throws
                // InvalidCastException.
                return (SCHET)Fields[pSchet].Value;
            }

            set
            {
                Fields[pSchet].Value = value;
            }
        }

        public USERS Users
        {
            get
            {
                // Works like Schet above but reads the field under pUsers, so each reference is
                // stored separately.
                return (USERS)Fields[pUsers].Value;
            }

            set
            {
                Fields[pUsers].Value = value;
            }
        }

        public static SCHET_DOCUMENT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // The cast throws InvalidCastException if the instance returned for this entity name
            // is not a SCHET_DOCUMENT.
            if (apartment == null) return (SCHET_DOCUMENT)BaseObject.GetInstance(_Entity, isNew);
            return (SCHET_DOCUMENT)apartment.GetInstance(_Entity, isNew);
        }

        public static SCHET_DOCUMENT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (SCHET_DOCUMENT)BaseObject.GetInstance(_Entity, primaryKey);
            return (SCHET_DOCUMENT)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// These two names key the Fields indexer for the properties above, and the sip fields
        /// below repeat their text.
        /// </summary>
        public const string pSchet = "Schet";
        public const string pUsers = "Users";

        public const string ObjectDescription = "Документ счет-реестра";
        public const string _Entity = "IES.SCHET_DOCUMENT";
    }

    public partial class SCHET_DOCUMENT : DOCUMENT_MAIN
    {
        public static readonly GEst.Expression.StepString sipSchet = new GEst.Expression.StepString("Schet");
        public static readonly GEst.Expression.StepString sipUsers = new GEst.Expression.StepString("Users");

        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            // The base is DOCUMENT_MAIN.DefineCommands, which already removes the same two names.
            base.DefineCommands(collection, bo, context, requestType);

            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
        }
    }
}
