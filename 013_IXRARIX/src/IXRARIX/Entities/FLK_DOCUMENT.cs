/*
 * Defines a DOCUMENT_MAIN subclass that adds one reference field, SchetLoadHistory, which holds a
 * SCHET_LOAD_HISTORY. It inherits DocumentMainID, Number, DocumentDate and DocumentAttachments.
 * Instances come from GetInstance, either through an apartment or through BaseObject, and are cast
 * to this class. DefineCommands runs DOCUMENT_MAIN's version and then removes the new and delete
 * commands again.
 */
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class FLK_DOCUMENT : DOCUMENT_MAIN
    {
        /// <summary>
        /// Here _Entity means this class's constant, so DOCUMENT_MAIN receives "IES.FLK_DOCUMENT"
        /// rather than its own name.
        /// </summary>
        public FLK_DOCUMENT()
            : base(_Entity)
        {
        }

        protected FLK_DOCUMENT(string DataName)
            : base(DataName)
        {
        }

        protected FLK_DOCUMENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected FLK_DOCUMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Overrides DOCUMENT_MAIN's hook so that the objects built here are FLK_DOCUMENT.
            return new FLK_DOCUMENT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new FLK_DOCUMENT(DataName);
        }

        public SCHET_LOAD_HISTORY SchetLoadHistory
        {
            get
            {
                // A null Value yields null; a Value that is not a SCHET_LOAD_HISTORY throws
                // InvalidCastException.
                return (SCHET_LOAD_HISTORY)Fields[pSchetLoadHistory].Value;
            }

            set
            {
                Fields[pSchetLoadHistory].Value = value;
            }
        }

        public static FLK_DOCUMENT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // The cast throws InvalidCastException if the instance returned for this entity name
            // is not an FLK_DOCUMENT.
            if (apartment == null) return (FLK_DOCUMENT)BaseObject.GetInstance(_Entity, isNew);
            return (FLK_DOCUMENT)apartment.GetInstance(_Entity, isNew);
        }

        public static FLK_DOCUMENT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (FLK_DOCUMENT)BaseObject.GetInstance(_Entity, primaryKey);
            return (FLK_DOCUMENT)apartment.GetInstance(_Entity, primaryKey);
        }

        public const string pSchetLoadHistory = "SchetLoadHistory";

        public const string ObjectDescription = "Документ ФЛК";
        public const string _Entity = "IES.FLK_DOCUMENT";
    }

    public partial class FLK_DOCUMENT : DOCUMENT_MAIN
    {
        public static readonly GEst.Expression.StepString sipSchetLoadHistory = new GEst.Expression.StepString("SchetLoadHistory");

        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            // The base here is DOCUMENT_MAIN.DefineCommands, which already removes these same two
            // names before the lines below run.
            base.DefineCommands(collection, bo, context, requestType);

            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
        }
    }
}
