/*
 * Defines an attachment entity that extends RaldaVia.Entities.FILE with one reference field,
 * DocumentMain, which holds a DOCUMENT_MAIN. Callers get instances from the two static GetInstance
 * overloads. These go through the given apartment, or through BaseObject when none is given, and
 * cast the result to this class. The KernelGetObject overrides build new objects of this same
 * class. DefineCommands strips the new and delete commands from whatever the base class defines.
 */
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class DOCUMENT_ATTACHMENT : RaldaVia.Entities.FILE
    {
        public DOCUMENT_ATTACHMENT()
            : base(_Entity)
        {
        }

        /// <summary>
        /// Lets a derived class pass its own entity name through to FILE instead of this class's
        /// _Entity.
        /// </summary>
        protected DOCUMENT_ATTACHMENT(string DataName)
            : base(DataName)
        {
        }

        protected DOCUMENT_ATTACHMENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected DOCUMENT_ATTACHMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Passes the description, apartment and key straight to the matching constructor, so
            // the object built here is of this class.
            return new DOCUMENT_ATTACHMENT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new DOCUMENT_ATTACHMENT(DataName);
        }

        public DOCUMENT_MAIN DocumentMain
        {
            get
            {
                // Reads the value stored under pDocumentMain. A null Value casts to null, while a
                // Value of any other type throws InvalidCastException.
                return (DOCUMENT_MAIN)Fields[pDocumentMain].Value;
            }

            set
            {
                Fields[pDocumentMain].Value = value;
            }
        }

        /// <summary>
        /// GetInstance() with no arguments, or with a bool, picks this overload. A key typed as
        /// object, even a boxed bool, picks the one below. A null apartment sends the call to
        /// BaseObject instead.
        /// </summary>
        public static DOCUMENT_ATTACHMENT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (DOCUMENT_ATTACHMENT)BaseObject.GetInstance(_Entity, isNew);
            return (DOCUMENT_ATTACHMENT)apartment.GetInstance(_Entity, isNew);
        }

        public static DOCUMENT_ATTACHMENT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (DOCUMENT_ATTACHMENT)BaseObject.GetInstance(_Entity, primaryKey);
            return (DOCUMENT_ATTACHMENT)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Field name read by the DocumentMain property; sipDocumentMain wraps the same text, so
        /// the two must change together.
        /// </summary>
        public const string pDocumentMain = "DocumentMain";

        public const string ObjectDescription = "Приложение к документу";
        public const string _Entity = "IES.DOCUMENT_ATTACHMENT";
    }

    public partial class DOCUMENT_ATTACHMENT : RaldaVia.Entities.FILE
    {
        public static readonly GEst.Expression.StepString sipDocumentMain = new GEst.Expression.StepString("DocumentMain");

        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            // The base runs first so that the two removals apply to the commands it has just
            // added.
            base.DefineCommands(collection, bo, context, requestType);

            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
        }
    }
}
