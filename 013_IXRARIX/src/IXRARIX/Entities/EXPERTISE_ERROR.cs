/*
 * Gives typed access to one expertise-error record in the GEst object model. Each property looks
 * up its field in the inherited Fields collection by one of the string keys declared below and
 * casts the result, so the keys, the StepString wrappers built from them and the properties must
 * stay in step. Objects come from the static GetInstance overloads, which go through an Apartment
 * when one is given and through BaseObject otherwise. The KernelGetObject overrides let the base
 * build objects of this class. DefineCommands replaces the standard new-object command with an
 * entity process command, and GetRequiredAttributes lists what a transfer must carry.
 */
using System;
using System.Runtime.Serialization;

using RaldaVia.Common;
using RaldaVia.Entities;

using ZENDATRA.Entities;

using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Ошибка экспертизы
    /// </summary>
    [Serializable]
    public class EXPERTISE_ERROR : IESDataObject
    {
        /// <summary>
        /// Field keys: a-prefixed ones back scalar fields, ch-prefixed ones back ChoiceField
        /// properties, p-prefixed ones back reference properties whose Value holds another entity,
        /// and the c-prefixed one backs the ChildList. Each property and each StepString below
        /// reads its key from these constants, so editing one string changes both.
        /// </summary>
        public const string aExpertiseErrorID = "ExpertiseErrorID";
        public const string aCode = "Code";
        public const string aName = "Name";
        public const string aDateAdd = "DateAdd";
        public const string aDateRemove = "DateRemove";
        public const string aFOMScode = "FOMScode";
        public const string aChargeSize = "ChargeSize";
        public const string aPriority = "Priority";
        public const string aNSI_OBJ = "NSI_OBJ";
        public const string aNSI_EL = "NSI_EL";
        public const string aUSL_TEST = "USL_TEST";
        public const string aVAL_EL = "VAL_EL";
        public const string chErrorType = "ErrorType";
        public const string chChargeType = "ChargeType";
        public const string pF014DenyReason = "F014DenyReason";
        public const string pID_Q017 = "ID_Q017";
        public const string pID_EL = "ID_EL";
        public const string pS_TIP = "S_TIP";
        public const string pQ016MekMp = "Q016MekMp";
        public const string cExpertiseErrorTypes = "ExpertiseErrorTypes";
        public const string ObjectDescription = "Ошибка экспертизы";
        /// <summary>
        /// Entity name passed to the base by the public constructor and used by both GetInstance
        /// overloads to ask for this entity.
        /// </summary>
        public const string _Entity = "IES.EXPERTISE_ERROR";

        /// <summary>
        /// Public parameterless constructor that names the entity through _Entity.
        /// </summary>
        public EXPERTISE_ERROR() : base(_Entity)
        {
        }

        /// <summary>
        /// Takes the caller's DataName instead of _Entity. KernelGetObject() passes the current
        /// DataName here, so the new object keeps the name of the object that made it.
        /// </summary>
        protected EXPERTISE_ERROR(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Used by the three-argument KernelGetObject to build an object bound to a description, an
        /// apartment and a primary-key value.
        /// </summary>
        protected EXPERTISE_ERROR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Serialization constructor that forwards info and context to the base, so a deserialized
        /// object is rebuilt there.
        /// </summary>
        protected EXPERTISE_ERROR(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory hook that returns this class instead of a base type, so objects the base creates
        /// through it carry the accessors below.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new EXPERTISE_ERROR(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new EXPERTISE_ERROR(DataName);
        }

        /// <summary>
        /// Each accessor does a keyed lookup on every call and then a hard cast, which throws
        /// InvalidCastException if the stored field is of another type.
        /// </summary>
        public IntField ExpertiseErrorID
        {
            get { return (IntField)Fields[aExpertiseErrorID]; }
        }

        public StringField Code
        {
            get { return (StringField)Fields[aCode]; }
        }

        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }

        /// <summary>
        /// DateAdd and DateRemove are DateTimeFields, unlike the text fields around them.
        /// </summary>
        public DateTimeField DateAdd
        {
            get { return (DateTimeField)Fields[aDateAdd]; }
        }

        public DateTimeField DateRemove
        {
            get { return (DateTimeField)Fields[aDateRemove]; }
        }

        public StringField FOMScode
        {
            get { return (StringField)Fields[aFOMScode]; }
        }

        /// <summary>
        /// ChargeSize is a DecimalField and Priority below is an IntField, so their values are
        /// numbers, not text.
        /// </summary>
        public DecimalField ChargeSize
        {
            get { return (DecimalField)Fields[aChargeSize]; }
        }

        public IntField Priority
        {
            get { return (IntField)Fields[aPriority]; }
        }

        public StringField NSI_OBJ
        {
            get { return (StringField)Fields[aNSI_OBJ]; }
        }

        public StringField NSI_EL
        {
            get { return (StringField)Fields[aNSI_EL]; }
        }

        public StringField USL_TEST
        {
            get { return (StringField)Fields[aUSL_TEST]; }
        }

        public StringField VAL_EL
        {
            get { return (StringField)Fields[aVAL_EL]; }
        }

        /// <summary>
        /// ErrorType and ChargeType return the ChoiceField itself. The nested _ErrorType and
        /// _ChargeType classes hold integer constants under matching names.
        /// </summary>
        public ChoiceField ErrorType
        {
            get { return (ChoiceField)Fields[chErrorType]; }
        }

        public ChoiceField ChargeType
        {
            get { return (ChoiceField)Fields[chChargeType]; }
        }

        /// <summary>
        /// Reference properties cast the field's Value rather than the field, and the setter writes
        /// Value directly, so callers read and assign the referenced object itself.
        /// </summary>
        public F014_DENY_REASON F014DenyReason
        {
            get { return (F014_DENY_REASON)Fields[pF014DenyReason].Value; }
            set { Fields[pF014DenyReason].Value = value; }
        }

        public Q017_TEST_K ID_Q017
        {
            get { return (Q017_TEST_K)Fields[pID_Q017].Value; }
            set { Fields[pID_Q017].Value = value; }
        }

        public Q018_DESCR_R ID_EL
        {
            get { return (Q018_DESCR_R)Fields[pID_EL].Value; }
            set { Fields[pID_EL].Value = value; }
        }

        public F006_CONTROL_TYPE S_TIP
        {
            get { return (F006_CONTROL_TYPE)Fields[pS_TIP].Value; }
            set { Fields[pS_TIP].Value = value; }
        }

        public Q016_MEK_MP Q016MekMp
        {
            get { return (Q016_MEK_MP)Fields[pQ016MekMp].Value; }
            set { Fields[pQ016MekMp].Value = value; }
        }

        /// <summary>
        /// Returns the ChildList field stored under the cExpertiseErrorTypes key.
        /// </summary>
        public ChildList ExpertiseErrorTypes
        {
            get { return (ChildList)Fields[cExpertiseErrorTypes]; }
        }

        /// <summary>
        /// With no apartment, the static BaseObject.GetInstance is used; otherwise the call goes to
        /// the given apartment. isNew defaults to true, so a bare GetInstance() asks for a new
        /// object.
        /// </summary>
        public static EXPERTISE_ERROR GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (EXPERTISE_ERROR)BaseObject.GetInstance(_Entity, isNew);
            return (EXPERTISE_ERROR)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Primary-key overload with the same apartment rule. A key typed as bool binds to the
        /// overload above, so such a key must be passed as object to reach this one. The result is
        /// cast, so any other type throws InvalidCastException.
        /// </summary>
        public static EXPERTISE_ERROR GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (EXPERTISE_ERROR)BaseObject.GetInstance(_Entity, primaryKey);
            return (EXPERTISE_ERROR)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Builds the command list: base commands first, then the standard new-object command is
        /// removed by name. In its place, index 0 gets a ProcessCommand created under the same name
        /// with NewExpertiseError as its second argument, along with the RaldaVia.Client assembly
        /// and Add.ico resource names.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            // Order matters. Removing before the base call would leave whatever the base adds, and
            // inserting without removing could leave two commands with the same name.
            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.InsertIntoAll(0, ProcessCommand.CreateForEntity(BaseObject.NewObjectCommandName, "NewExpertiseError"), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Add.ico");
        }

        /// <summary>
        /// Only a TransferContext extends the base list; for any other context the base paths are
        /// returned unchanged.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            PathsCollection paths = base.GetRequiredAttributes(context);
            // In a TransferContext, 26 paths are appended after whatever the base returned: 12 own
            // attributes, 2 choices and 12 two-step reference paths. The ExpertiseErrorTypes child
            // list is not among them.
            if (context is GEst.TransferContext)
            {
                // The record's own attributes are added as single-step paths.
                paths.Add(siaExpertiseErrorID);
                paths.Add(siaCode);
                paths.Add(siaName);
                paths.Add(siaDateAdd);
                paths.Add(siaDateRemove);
                paths.Add(siaFOMScode);
                paths.Add(siaChargeSize);
                paths.Add(siaPriority);
                // A reference is added through two-step paths that start at its StepString and end
                // at a StepString exposed by the referenced class, here Kod and DATEBEG of
                // F014_DENY_REASON.
                paths.Add(new Path(new ILexem[] { sipF014DenyReason, F014_DENY_REASON.siaKod }));
                paths.Add(new Path(new ILexem[] { sipF014DenyReason, F014_DENY_REASON.siaDATEBEG }));
                paths.Add(sichErrorType);
                paths.Add(sichChargeType);
                paths.Add(new Path(new ILexem[] { sipID_Q017, Q017_TEST_K.siaID_KTEST }));
                paths.Add(new Path(new ILexem[] { sipID_Q017, Q017_TEST_K.siaDATEBEG }));
                // ID_EL adds three paths into Q018_DESCR_R (IDZAP, ID_EL and DATEBEG), while the
                // other references add two each.
                paths.Add(new Path(new ILexem[] { sipID_EL, Q018_DESCR_R.siaIDZAP }));
                paths.Add(new Path(new ILexem[] { sipID_EL, Q018_DESCR_R.siaID_EL }));
                paths.Add(new Path(new ILexem[] { sipID_EL, Q018_DESCR_R.siaDATEBEG }));
                paths.Add(siaNSI_OBJ);
                paths.Add(siaNSI_EL);
                paths.Add(siaUSL_TEST);
                paths.Add(siaVAL_EL);
                // S_TIP also adds three paths, and its third ends at DATEEND instead of a key
                // field.
                paths.Add(new Path(new ILexem[] { sipS_TIP, F006_CONTROL_TYPE.siaIDVID }));
                paths.Add(new Path(new ILexem[] { sipS_TIP, F006_CONTROL_TYPE.siaDATEBEG }));
                paths.Add(new Path(new ILexem[] { sipS_TIP, F006_CONTROL_TYPE.siaDATEEND }));
                paths.Add(new Path(new ILexem[] { sipQ016MekMp, Q016_MEK_MP.siaID_TEST }));
                paths.Add(new Path(new ILexem[] { sipQ016MekMp, Q016_MEK_MP.siaDATEBEG }));
            }
            // Returns the same collection object the base produced, with any transfer paths
            // appended.
            return paths;
        }

        /// <summary>
        /// StepString forms of the keys, usable as ILexem steps when building Path objects such as
        /// those in GetRequiredAttributes.
        /// </summary>
        public static readonly StepString siaExpertiseErrorID = new StepString(aExpertiseErrorID);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaDateAdd = new StepString(aDateAdd);
        public static readonly StepString siaDateRemove = new StepString(aDateRemove);
        public static readonly StepString siaFOMScode = new StepString(aFOMScode);
        public static readonly StepString siaChargeSize = new StepString(aChargeSize);
        public static readonly StepString siaPriority = new StepString(aPriority);
        public static readonly StepString siaNSI_OBJ = new StepString(aNSI_OBJ);
        public static readonly StepString siaNSI_EL = new StepString(aNSI_EL);
        public static readonly StepString siaUSL_TEST = new StepString(aUSL_TEST);
        public static readonly StepString siaVAL_EL = new StepString(aVAL_EL);
        public static readonly StepString sichErrorType = new StepString(chErrorType);
        public static readonly StepString sichChargeType = new StepString(chChargeType);
        public static readonly StepString sipF014DenyReason = new StepString(pF014DenyReason);
        public static readonly StepString sipID_Q017 = new StepString(pID_Q017);
        public static readonly StepString sipID_EL = new StepString(pID_EL);
        public static readonly StepString sipS_TIP = new StepString(pS_TIP);
        public static readonly StepString sipQ016MekMp = new StepString(pQ016MekMp);
        public static readonly StepString sicExpertiseErrorTypes = new StepString(cExpertiseErrorTypes);

        /// <summary>
        /// Three integer constants, 0 to 2, grouped under the ChargeType name.
        /// </summary>
        public static class _ChargeType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        /// <summary>
        /// Four integer constants, 0 to 3, grouped under the ErrorType name.
        /// </summary>
        public static class _ErrorType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }
    }
}
