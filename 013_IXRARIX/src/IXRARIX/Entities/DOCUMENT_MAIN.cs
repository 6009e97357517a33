/*
 * Defines the base document entity with three field accessors (DocumentMainID, Number,
 * DocumentDate) and a child list named DocumentAttachments. FLK_DOCUMENT, SCHET_DOCUMENT,
 * SMO_ACT_DOCUMENT and SMO_EXPERTISE_DOCUMENT derive from it. Each of them chains through the
 * protected string constructor with its own entity name. The string constants key the Fields
 * indexer, and the StepString fields carry the same names. DefineCommands removes the new and
 * delete commands for this type and for every subclass that does not override it.
 */
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    [System.Serializable]
    public partial class DOCUMENT_MAIN : IESDataObject
    {
        public DOCUMENT_MAIN()
            : base(_Entity)
        {
        }

        /// <summary>
        /// Subclasses reach this with their own entity name. For example, new FLK_DOCUMENT() passes
        /// "IES.FLK_DOCUMENT", because inside FLK_DOCUMENT the name _Entity resolves to that
        /// class's own constant, which hides this one.
        /// </summary>
        protected DOCUMENT_MAIN(string DataName)
            : base(DataName)
        {
        }

        protected DOCUMENT_MAIN(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected DOCUMENT_MAIN(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            // Every subclass in this document overrides this again, so each one yields its own
            // type.
            return new DOCUMENT_MAIN(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new DOCUMENT_MAIN(DataName);
        }

        public GEst.Common.Fields.GuidField DocumentMainID
        {
            get
            {
                // Returns the field object itself, not its value. The cast throws
                // InvalidCastException if the field stored under that name is not a GuidField.
                return (GEst.Common.Fields.GuidField)Fields[aDocumentMainID];
            }
        }

        public GEst.Common.Fields.StringField Number
        {
            get
            {
                return (GEst.Common.Fields.StringField)Fields[aNumber];
            }
        }

        public GEst.Common.Fields.DateTimeField DocumentDate
        {
            get
            {
                return (GEst.Common.Fields.DateTimeField)Fields[aDocumentDate];
            }
        }

        public GEst.Common.Collections.ChildList DocumentAttachments
        {
            get
            {
                // Returns whatever the Fields indexer holds under cDocumentAttachments, cast to
                // ChildList; nothing is created here.
                return (GEst.Common.Collections.ChildList)Fields[cDocumentAttachments];
            }
        }

        /// <summary>
        /// With a null apartment the lookup goes through BaseObject; otherwise the given apartment
        /// resolves the instance.
        /// </summary>
        public static DOCUMENT_MAIN GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (DOCUMENT_MAIN)BaseObject.GetInstance(_Entity, isNew);
            return (DOCUMENT_MAIN)apartment.GetInstance(_Entity, isNew);
        }

        public static DOCUMENT_MAIN GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null) return (DOCUMENT_MAIN)BaseObject.GetInstance(_Entity, primaryKey);
            return (DOCUMENT_MAIN)apartment.GetInstance(_Entity, primaryKey);
        }

        public const string aDocumentMainID = "DocumentMainID";
        public const string aNumber = "Number";
        public const string aDocumentDate = "DocumentDate";

        /// <summary>
        /// The c prefix marks the child-list name, while a marks plain attribute fields.
        /// </summary>
        public const string cDocumentAttachments = "DocumentAttachments";

        public const string ObjectDescription = "Документ";
        /// <summary>
        /// Subclasses declare their own _Entity, so DOCUMENT_MAIN._Entity names only this base
        /// entity.
        /// </summary>
        public const string _Entity = "IES.DOCUMENT_MAIN";
    }

    public partial class DOCUMENT_MAIN : IESDataObject
    {
        /// <summary>
        /// Each StepString wraps the same text as the matching constant above, and a rename must
        /// update both.
        /// </summary>
        public static readonly GEst.Expression.StepString siaDocumentMainID = new GEst.Expression.StepString("DocumentMainID");
        public static readonly GEst.Expression.StepString siaNumber = new GEst.Expression.StepString("Number");
        public static readonly GEst.Expression.StepString siaDocumentDate = new GEst.Expression.StepString("DocumentDate");

        public static readonly GEst.Expression.StepString sicDocumentAttachments = new GEst.Expression.StepString("DocumentAttachments");

        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            // FLK_DOCUMENT and SCHET_DOCUMENT call this as their base and then remove the same two
            // names again. SMO_ACT_DOCUMENT and SMO_EXPERTISE_DOCUMENT inherit it unchanged.
            base.DefineCommands(collection, bo, context, requestType);

            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
        }
    }
}
