/*
 * Wraps the stored entity keyed IES.SMO_ACT_ITEM in a typed class. String constants name each
 * scalar field, parent link and child list, and properties look those names up in the inherited
 * Fields collection and cast the result. Scalar fields come back as field objects, parent links as
 * the entity held in the field's Value, and child lists as ChildList objects. GetInstance creates
 * or loads an object through the base class or through a given Apartment. DefineCommands takes the
 * new and delete commands out of whatever the base supplies.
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
    /// Элемент акта экспертизы
    /// </summary>
    [Serializable]
    public class SMO_ACT_ITEM : IESDataObject
    {
        #region field name public constants

        /// <summary>
        /// Each a-prefixed constant is the key of one scalar field in Fields, and the property of
        /// the same name looks it up, so the string must stay equal to the stored field name.
        /// </summary>
        public const string aSmoActItemID = "SmoActItemID";
        public const string aSTRAFE = "STRAFE";
        public const string aEXPERT = "EXPERT";
        public const string aCOMENTSL = "COMENTSL";
        public const string aSANK = "SANK";
        public const string aDESCR = "DESCR";
        public const string aSUM_MEE = "SUM_MEE";
        public const string aSUM_EKMP = "SUM_EKMP";
        public const string aSUM_BANK = "SUM_BANK";
        public const string aDATE_BANK = "DATE_BANK";
        public const string aSUM_MEK = "SUM_MEK";

        #endregion field name public constants

        #region parent name public constants

        /// <summary>
        /// Parent-link keys: their properties read and write the field's Value rather than
        /// returning the field object itself.
        /// </summary>
        public const string pOmsSchetSluch = "OmsSchetSluch";
        public const string pSmoAct = "SmoAct";
        public const string pF006ControlType = "F006ControlType";
        public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
        /// <summary>
        /// Grouped with the parent keys and handled the same way, read and written through Value,
        /// despite its l prefix.
        /// </summary>
        public const string lMedicalRequestItem = "MedicalRequestItem";

        #endregion parent name public constants

        #region collection name public constants

        /// <summary>
        /// Child-list keys: their properties cast the field itself to ChildList, not its Value.
        /// </summary>
        public const string cRefreasons = "Refreasons";
        public const string cSchetSluchSanks = "SchetSluchSanks";
        public const string cSmoActItemExperts = "SmoActItemExperts";

        #endregion collection name public constants

        public const string ObjectDescription = "Элемент акта экспертизы";
        /// <summary>
        /// Entity key passed to the base by the public constructor and used by both GetInstance
        /// overloads to ask for an object of this kind.
        /// </summary>
        public const string _Entity = "IES.SMO_ACT_ITEM";

        #region Constructors

        /// <summary>
        /// The public constructor binds the object to _Entity. The protected ones take a data name,
        /// a description with apartment and key, or serialization data from the caller.
        /// </summary>
        public SMO_ACT_ITEM() : base(_Entity) { }

        protected SMO_ACT_ITEM(string DataName) : base(DataName)
        {
        }

        protected SMO_ACT_ITEM(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Hands deserialization data to the base constructor of the same shape. The class declares
        /// no instance state of its own, so there is nothing else to restore.
        /// </summary>
        protected SMO_ACT_ITEM(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

        #region Virtual method implementations

        /// <summary>
        /// Returns a new SMO_ACT_ITEM rather than a plain base object, so objects built through
        /// this hook can be cast to this class, as GetInstance does.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new SMO_ACT_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Builds the new object with this object's DataName, so it carries the same data name even
        /// when this one came from the protected string constructor.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SMO_ACT_ITEM(DataName);
        }

        #endregion Virtual method implementations

        #region Getting field methods

        public GuidField SmoActItemID
        {
            // Returns the field object, not its value. The explicit cast throws
            // InvalidCastException if the field stored under the key has another type.
            get { return (GuidField)Fields[aSmoActItemID]; }
        }

        public DecimalField STRAFE
        {
            get { return (DecimalField)Fields[aSTRAFE]; }
        }

        public StringField EXPERT
        {
            get { return (StringField)Fields[aEXPERT]; }
        }

        public StringField COMENTSL
        {
            get { return (StringField)Fields[aCOMENTSL]; }
        }

        public DecimalField SANK
        {
            get { return (DecimalField)Fields[aSANK]; }
        }

        public StringField DESCR
        {
            get { return (StringField)Fields[aDESCR]; }
        }

        public DecimalField SUM_MEE
        {
            get { return (DecimalField)Fields[aSUM_MEE]; }
        }

        public DecimalField SUM_EKMP
        {
            get { return (DecimalField)Fields[aSUM_EKMP]; }
        }

        public DecimalField SUM_BANK
        {
            get { return (DecimalField)Fields[aSUM_BANK]; }
        }

        /// <summary>
        /// DATE_BANK is the only date field here. The rest are one Guid field, six decimal fields
        /// and three string fields.
        /// </summary>
        public DateTimeField DATE_BANK
        {
            get { return (DateTimeField)Fields[aDATE_BANK]; }
        }

        public DecimalField SUM_MEK
        {
            get { return (DecimalField)Fields[aSUM_MEK]; }
        }

        #endregion Getting field methods

        #region Getting parent methods

        public OMS_SCHET_SLUCH OmsSchetSluch
        {
            // Casts the stored Value: a null Value passes through the reference cast as null,
            // while an object of another type throws InvalidCastException.
            get { return (OMS_SCHET_SLUCH)Fields[pOmsSchetSluch].Value; }
            // Writes straight into the field's Value, with no check in this class.
            set { Fields[pOmsSchetSluch].Value = value; }
        }

        public SMO_ACT SmoAct
        {
            get { return (SMO_ACT)Fields[pSmoAct].Value; }
            set { Fields[pSmoAct].Value = value; }
        }

        public F006_CONTROL_TYPE F006ControlType
        {
            get { return (F006_CONTROL_TYPE)Fields[pF006ControlType].Value; }
            set { Fields[pF006ControlType].Value = value; }
        }

        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
        {
            get { return (SCHET_SLUCH_ACCOMPLISHED)Fields[pSchetSluchAccomplished].Value; }
            set { Fields[pSchetSluchAccomplished].Value = value; }
        }

        public MEDICAL_REQUEST_ITEM MedicalRequestItem
        {
            get { return (MEDICAL_REQUEST_ITEM)Fields[lMedicalRequestItem].Value; }
            set { Fields[lMedicalRequestItem].Value = value; }
        }

        #endregion Getting parent methods

        #region Getting child list methods

        public ChildList Refreasons
        {
            // Casts the field itself, unlike the parent links, which cast the field's Value.
            get { return (ChildList)Fields[cRefreasons]; }
        }

        public ChildList SchetSluchSanks
        {
            get { return (ChildList)Fields[cSchetSluchSanks]; }
        }

        public ChildList SmoActItemExperts
        {
            get { return (ChildList)Fields[cSmoActItemExperts]; }
        }

        #endregion Getting child list methods

        #region GetInstance methods

        /// <summary>
        /// With no apartment, calls the static base GetInstance with the entity key; otherwise the
        /// given apartment is asked. A call of GetInstance() with no arguments binds here, because
        /// the key overload has no default for primaryKey.
        /// </summary>
        public static SMO_ACT_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (SMO_ACT_ITEM)GetInstance(_Entity, isNew);
            else
                return (SMO_ACT_ITEM)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key. A bool argument still selects the overload above, while a null
        /// literal lands here because null does not convert to bool.
        /// </summary>
        public static SMO_ACT_ITEM GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (SMO_ACT_ITEM)GetInstance(_Entity, primaryKey);
            else
                return (SMO_ACT_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion GetInstance methods

        #region Define commands

        /// <summary>
        /// Calls the base first and then removes the new-object and delete-object commands by name,
        /// so the list this method yields offers neither. The removals must follow the base call to
        /// act on any such commands the base adds.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(NewObjectCommandName);
            collection.RemoveByName(DeleteObjectCommandName);
        }

        #endregion Define commands

        #region Static steps

        /// <summary>
        /// The 19 step strings repeat the 19 field, parent and child names one for one, including
        /// lMedicalRequestItem as silMedicalRequestItem. Renaming a field means changing its
        /// constant and its step together.
        /// </summary>
        public static readonly StepString siaSmoActItemID = new StepString("SmoActItemID");
        public static readonly StepString siaSTRAFE = new StepString("STRAFE");
        public static readonly StepString siaEXPERT = new StepString("EXPERT");
        public static readonly StepString siaCOMENTSL = new StepString("COMENTSL");
        public static readonly StepString siaSANK = new StepString("SANK");
        public static readonly StepString siaDESCR = new StepString("DESCR");
        public static readonly StepString siaSUM_MEE = new StepString("SUM_MEE");
        public static readonly StepString siaSUM_EKMP = new StepString("SUM_EKMP");
        public static readonly StepString siaSUM_BANK = new StepString("SUM_BANK");
        public static readonly StepString siaDATE_BANK = new StepString("DATE_BANK");
        public static readonly StepString siaSUM_MEK = new StepString("SUM_MEK");
        public static readonly StepString sipOmsSchetSluch = new StepString("OmsSchetSluch");
        public static readonly StepString sipSmoAct = new StepString("SmoAct");
        public static readonly StepString sipF006ControlType = new StepString("F006ControlType");
        public static readonly StepString sipSchetSluchAccomplished = new StepString("SchetSluchAccomplished");
        public static readonly StepString silMedicalRequestItem = new StepString("MedicalRequestItem");
        public static readonly StepString sicRefreasons = new StepString("Refreasons");
        public static readonly StepString sicSchetSluchSanks = new StepString("SchetSluchSanks");
        public static readonly StepString sicSmoActItemExperts = new StepString("SmoActItemExperts");

        #endregion Static steps
    }
}
