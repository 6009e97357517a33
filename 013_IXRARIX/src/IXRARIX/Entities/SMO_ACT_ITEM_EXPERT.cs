/*
 * Wraps the stored entity keyed IES.SMO_ACT_ITEM_EXPERT in a typed class, built like SMO_ACT_ITEM:
 * constants name the stored entries, properties cast Fields entries, and GetInstance goes through
 * the base class or a given Apartment. Each record holds a Guid ID and two string expert numbers,
 * and links upward to an SMO_ACT_ITEM and an F004_EXPERT. There are no child lists. DefineCommands
 * removes the new, open-form and delete commands after the base fills the list.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Эксперты записи акта от СМО
    /// </summary>
    [Serializable]
    public class SMO_ACT_ITEM_EXPERT : IESDataObject
    {
        #region field name public constants

        public const string aSmoActItemExpertID = "SmoActItemExpertID";
        public const string aExpertNumber = "ExpertNumber";
        /// <summary>
        /// Kept as a separate string field next to ExpertNumber, and read as a StringField as well.
        /// </summary>
        public const string aF042ExpertNumber = "F042ExpertNumber";

        #endregion field name public constants

        #region parent name public constants

        public const string pSmoActItem = "SmoActItem";
        public const string pF004_Expert = "F004_Expert";
        /// <summary>
        /// pF042Expert has a constant and a step string but no typed property, so code that needs
        /// this link reads Fields[pF042Expert].Value itself.
        /// </summary>
        public const string pF042Expert = "F042Expert";

        #endregion parent name public constants

        #region collection name public constants


        #endregion collection name public constants

        public const string ObjectDescription = "Эксперты записи акта от СМО";
        /// <summary>
        /// Entity key used by the public constructor and both GetInstance overloads.
        /// </summary>
        public const string _Entity = "IES.SMO_ACT_ITEM_EXPERT";

        #region Constructors

        /// <summary>
        /// Binds a new object to _Entity. The protected constructors take a data name, a
        /// description with apartment and key, or serialization data.
        /// </summary>
        public SMO_ACT_ITEM_EXPERT() : base(_Entity) { }

        protected SMO_ACT_ITEM_EXPERT(string DataName) : base(DataName)
        {
        }

        protected SMO_ACT_ITEM_EXPERT(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Passes deserialization data to the base. The class adds no instance state that would
        /// need restoring.
        /// </summary>
        protected SMO_ACT_ITEM_EXPERT(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

        #region Virtual method implementations

        /// <summary>
        /// Returns this class so that objects built through the hook can be cast to
        /// SMO_ACT_ITEM_EXPERT, as GetInstance does.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new SMO_ACT_ITEM_EXPERT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new SMO_ACT_ITEM_EXPERT(DataName);
        }

        #endregion Virtual method implementations

        #region Getting field methods

        public GuidField SmoActItemExpertID
        {
            // Returns the field object itself. A field of another type under this key makes the
            // cast throw InvalidCastException.
            get { return (GuidField)Fields[aSmoActItemExpertID]; }
        }

        public StringField ExpertNumber
        {
            get { return (StringField)Fields[aExpertNumber]; }
        }

        public StringField F042ExpertNumber
        {
            get { return (StringField)Fields[aF042ExpertNumber]; }
        }

        #endregion Getting field methods

        #region Getting parent methods

        public SMO_ACT_ITEM SmoActItem
        {
            // Casts the stored Value: null comes back as null, and another type throws
            // InvalidCastException. The setter writes Value without any check here.
            get { return (SMO_ACT_ITEM)Fields[pSmoActItem].Value; }
            set { Fields[pSmoActItem].Value = value; }
        }

        public F004_EXPERT F004_Expert
        {
            get { return (F004_EXPERT)Fields[pF004_Expert].Value; }
            set { Fields[pF004_Expert].Value = value; }
        }

        #endregion Getting parent methods

        #region Getting child list methods


        #endregion Getting child list methods

        #region GetInstance methods

        /// <summary>
        /// With no apartment, uses the static base GetInstance; otherwise the given apartment.
        /// GetInstance() with no arguments binds here, since primaryKey has no default.
        /// </summary>
        public static SMO_ACT_ITEM_EXPERT GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (SMO_ACT_ITEM_EXPERT)GetInstance(_Entity, isNew);
            else
                return (SMO_ACT_ITEM_EXPERT)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Key lookup. A bool argument picks the overload above, while a null literal picks this
        /// one.
        /// </summary>
        public static SMO_ACT_ITEM_EXPERT GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (SMO_ACT_ITEM_EXPERT)GetInstance(_Entity, primaryKey);
            else
                return (SMO_ACT_ITEM_EXPERT)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion GetInstance methods

        #region Define commands

        /// <summary>
        /// Besides the new and delete commands removed in SMO_ACT_ITEM and SMO_BANK_SCHET_SLUCH,
        /// this one also drops OpenFormCommandName. The removals follow the base call so they act
        /// on what the base added.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(NewObjectCommandName);
            collection.RemoveByName(OpenFormCommandName);
            collection.RemoveByName(DeleteObjectCommandName);
        }

        #endregion Define commands

        #region Static steps

        /// <summary>
        /// One step string per a- and p-constant, six in all, including sipF042Expert, which has no
        /// typed property.
        /// </summary>
        public static readonly StepString siaSmoActItemExpertID = new StepString("SmoActItemExpertID");
        public static readonly StepString siaExpertNumber = new StepString("ExpertNumber");
        public static readonly StepString siaF042ExpertNumber = new StepString("F042ExpertNumber");
        public static readonly StepString sipSmoActItem = new StepString("SmoActItem");
        public static readonly StepString sipF004_Expert = new StepString("F004_Expert");
        public static readonly StepString sipF042Expert = new StepString("F042Expert");

        #endregion Static steps
    }
}
