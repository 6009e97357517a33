/*
 * Wraps the stored entity keyed IES.SMO_BANK_ITEM in a typed class with sixteen scalar fields, one
 * parent link to SMO_EXPERTISE_BANK and one child list, SmoBankSchetSluchs. Properties look
 * constant keys up in Fields. Scalar fields and the child list come back as field objects, and the
 * parent comes back as the entity in its field's Value. GetInstance creates or loads through the
 * base class or a given Apartment. Unlike the other entities here, the class does not override
 * DefineCommands, so it keeps whatever commands the base defines.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Элемент сведений об исполнении по банку результатов экспертиз
    /// </summary>
    [Serializable]
    public class SMO_BANK_ITEM : IESDataObject
    {
        #region field name public constants

        /// <summary>
        /// Scalar field keys. The record's own key SmoBankItemID is a Guid field, while ID_ACT is a
        /// string field.
        /// </summary>
        public const string aSmoBankItemID = "SmoBankItemID";
        public const string aID_ACT = "ID_ACT";
        public const string aN_ACT = "N_ACT";
        public const string aD_ACT = "D_ACT";
        public const string aSUM_ACT = "SUM_ACT";
        public const string aMO_CODE = "MO_CODE";
        public const string aSANK_DOC_TYPE = "SANK_DOC_TYPE";
        public const string aSANK_DOC_NUMBER = "SANK_DOC_NUMBER";
        public const string aSANK_DOC_DATE = "SANK_DOC_DATE";
        public const string aPP_NUMBER = "PP_NUMBER";
        public const string aPP_DATE = "PP_DATE";
        public const string aPP_BANK_DATE = "PP_BANK_DATE";
        public const string aPP_SUM = "PP_SUM";
        public const string aPP_DEST_TEXT = "PP_DEST_TEXT";
        public const string aIS_COMPLETE_PAYMENT = "IS_COMPLETE_PAYMENT";
        public const string aNUM = "NUM";

        #endregion field name public constants

        #region parent name public constants

        /// <summary>
        /// The only parent link, read and written through the field's Value.
        /// </summary>
        public const string pSmoExpertiseBank = "SmoExpertiseBank";

        #endregion parent name public constants

        #region collection name public constants

        /// <summary>
        /// The only child list, returned as the ChildList field itself.
        /// </summary>
        public const string cSmoBankSchetSluchs = "SmoBankSchetSluchs";

        #endregion collection name public constants

        public const string ObjectDescription = "Элемент сведений об исполнении по банку результатов экспертиз";
        /// <summary>
        /// Entity key passed to the base by the public constructor and used by both GetInstance
        /// overloads.
        /// </summary>
        public const string _Entity = "IES.SMO_BANK_ITEM";

        #region Constructors

        /// <summary>
        /// Binds a new object to _Entity. The protected constructors take a data name, a
        /// description with apartment and key, or serialization data.
        /// </summary>
        public SMO_BANK_ITEM() : base(_Entity) { }

        protected SMO_BANK_ITEM(string DataName) : base(DataName)
        {
        }

        protected SMO_BANK_ITEM(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Hands deserialization data to the base. The class has no instance state of its own to
        /// restore.
        /// </summary>
        protected SMO_BANK_ITEM(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

        #region Virtual method implementations

        /// <summary>
        /// Returns SMO_BANK_ITEM rather than a base object, so results of this hook survive the
        /// casts in GetInstance.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new SMO_BANK_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Passes this object's DataName on, so the new object carries the same data name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SMO_BANK_ITEM(DataName);
        }

        #endregion Virtual method implementations

        #region Getting field methods

        public GuidField SmoBankItemID
        {
            // Returns the field object, not its value. A field of another type under the key makes
            // the cast throw InvalidCastException.
            get { return (GuidField)Fields[aSmoBankItemID]; }
        }

        public StringField ID_ACT
        {
            get { return (StringField)Fields[aID_ACT]; }
        }

        public StringField N_ACT
        {
            get { return (StringField)Fields[aN_ACT]; }
        }

        public DateTimeField D_ACT
        {
            get { return (DateTimeField)Fields[aD_ACT]; }
        }

        public DecimalField SUM_ACT
        {
            get { return (DecimalField)Fields[aSUM_ACT]; }
        }

        /// <summary>
        /// MO_CODE and SANK_DOC_TYPE are IntField, so callers read integers, not strings.
        /// </summary>
        public IntField MO_CODE
        {
            get { return (IntField)Fields[aMO_CODE]; }
        }

        public IntField SANK_DOC_TYPE
        {
            get { return (IntField)Fields[aSANK_DOC_TYPE]; }
        }

        public StringField SANK_DOC_NUMBER
        {
            get { return (StringField)Fields[aSANK_DOC_NUMBER]; }
        }

        public DateTimeField SANK_DOC_DATE
        {
            get { return (DateTimeField)Fields[aSANK_DOC_DATE]; }
        }

        public StringField PP_NUMBER
        {
            get { return (StringField)Fields[aPP_NUMBER]; }
        }

        public DateTimeField PP_DATE
        {
            get { return (DateTimeField)Fields[aPP_DATE]; }
        }

        public DateTimeField PP_BANK_DATE
        {
            get { return (DateTimeField)Fields[aPP_BANK_DATE]; }
        }

        /// <summary>
        /// PP_SUM and SUM_ACT are both decimal fields. This class computes nothing from either of
        /// them.
        /// </summary>
        public DecimalField PP_SUM
        {
            get { return (DecimalField)Fields[aPP_SUM]; }
        }

        public StringField PP_DEST_TEXT
        {
            get { return (StringField)Fields[aPP_DEST_TEXT]; }
        }

        /// <summary>
        /// IS_COMPLETE_PAYMENT is an IntField, not a boolean field, so callers compare integer
        /// values.
        /// </summary>
        public IntField IS_COMPLETE_PAYMENT
        {
            get { return (IntField)Fields[aIS_COMPLETE_PAYMENT]; }
        }

        /// <summary>
        /// NUM is a StringField, so numbering held here compares as text, not as numbers.
        /// </summary>
        public StringField NUM
        {
            get { return (StringField)Fields[aNUM]; }
        }

        #endregion Getting field methods

        #region Getting parent methods

        public SMO_EXPERTISE_BANK SmoExpertiseBank
        {
            // Casts the stored Value: null comes back as null, and another type throws
            // InvalidCastException. The setter assigns without any check here.
            get { return (SMO_EXPERTISE_BANK)Fields[pSmoExpertiseBank].Value; }
            set { Fields[pSmoExpertiseBank].Value = value; }
        }

        #endregion Getting parent methods

        #region Getting child list methods

        public ChildList SmoBankSchetSluchs
        {
            // SMO_BANK_SCHET_SLUCH declares a parent link of type SMO_BANK_ITEM, and that is the
            // entity whose list name matches this one.
            get { return (ChildList)Fields[cSmoBankSchetSluchs]; }
        }

        #endregion Getting child list methods

        #region GetInstance methods

        /// <summary>
        /// With no apartment, uses the static base GetInstance with the entity key; otherwise the
        /// given apartment. GetInstance() with no arguments binds here, since the key overload has
        /// no default.
        /// </summary>
        public static SMO_BANK_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (SMO_BANK_ITEM)GetInstance(_Entity, isNew);
            else
                return (SMO_BANK_ITEM)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Key lookup. A bool argument still picks the overload above, while a null literal picks
        /// this one because null cannot convert to bool.
        /// </summary>
        public static SMO_BANK_ITEM GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (SMO_BANK_ITEM)GetInstance(_Entity, primaryKey);
            else
                return (SMO_BANK_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion GetInstance methods

        #region Static steps

        /// <summary>
        /// The 18 step strings mirror the 16 field keys, the parent key and the child key one for
        /// one, so a rename must change both places.
        /// </summary>
        public static readonly StepString siaSmoBankItemID = new StepString("SmoBankItemID");
        public static readonly StepString siaID_ACT = new StepString("ID_ACT");
        public static readonly StepString siaN_ACT = new StepString("N_ACT");
        public static readonly StepString siaD_ACT = new StepString("D_ACT");
        public static readonly StepString siaSUM_ACT = new StepString("SUM_ACT");
        public static readonly StepString siaMO_CODE = new StepString("MO_CODE");
        public static readonly StepString siaSANK_DOC_TYPE = new StepString("SANK_DOC_TYPE");
        public static readonly StepString siaSANK_DOC_NUMBER = new StepString("SANK_DOC_NUMBER");
        public static readonly StepString siaSANK_DOC_DATE = new StepString("SANK_DOC_DATE");
        public static readonly StepString siaPP_NUMBER = new StepString("PP_NUMBER");
        public static readonly StepString siaPP_DATE = new StepString("PP_DATE");
        public static readonly StepString siaPP_BANK_DATE = new StepString("PP_BANK_DATE");
        public static readonly StepString siaPP_SUM = new StepString("PP_SUM");
        public static readonly StepString siaPP_DEST_TEXT = new StepString("PP_DEST_TEXT");
        public static readonly StepString siaIS_COMPLETE_PAYMENT = new StepString("IS_COMPLETE_PAYMENT");
        public static readonly StepString siaNUM = new StepString("NUM");
        public static readonly StepString sipSmoExpertiseBank = new StepString("SmoExpertiseBank");
        public static readonly StepString sicSmoBankSchetSluchs = new StepString("SmoBankSchetSluchs");

        #endregion Static steps
    }
}
